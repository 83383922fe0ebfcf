/*
 * Chooses the label brush for an LCD control from its highlight flag, fetching both brushes
 * through RH.
 */
using System;

using System.Windows.Data;
using System.Windows.Media;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a boolean to a LCD label brush
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Brush))]
    class LCDControlHighlightToLabelColor : ValueConverterBase<LCDControlHighlightToLabelColor>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unhighlighted labels reuse the control edge brush, the one the highlight converter
            // uses for its on state. Highlighted labels get the LCD_On brush.
            if (!(bool)value)
            {
                return RH.Get("RFUI.Brush.LCD_ControlEdge");
            }
            else
            {
                return RH.Get("RFUI.Brush.LCD_On");
            }
        }
    }
}
