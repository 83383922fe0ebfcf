/*
 * Gives the highlight brush for an LCD control. It is transparent when off and the LCD control
 * edge brush when on.
 */
using System;

using System.Windows.Data;
using System.Windows.Media;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a boolean to a LCD highlight brush
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Brush))]
    class LCDControlHighlightToHighlightColor : ValueConverterBase<LCDControlHighlightToHighlightColor>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(bool)value)
            {
                // The unhighlighted case returns a transparent brush directly, without a resource
                // lookup through RH.
                return System.Drawing.Brushes.Transparent;
            }
            else
            {
                // The highlighted case fetches the control edge brush by key.
                // LCDControlHighlightToLabelColor uses the same key for unhighlighted labels.
                return RH.Get("RFUI.Brush.LCD_ControlEdge");
            }
        }
    }
}
