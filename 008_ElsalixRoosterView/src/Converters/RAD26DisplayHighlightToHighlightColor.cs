/*
 * Builds the highlight brush for a RAD26 control from a highlight flag in value 0 and a dark flag
 * in value 1.
 */
using System;

using System.Windows.Data;
using System.Windows.Media;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a highlight boolean and a dark boolean to a RAD26 highlight brush
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    class RAD26DisplayHighlightToHighlightColor : MultiValueConverterBase<RAD26DisplayHighlightToHighlightColor>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The transparent brush is fetched first as the default, so value 1 is never read when
            // value 0 is false.
            Brush brush = (Brush)RH.Get("RFUI.Brush.Transparent");
            if((bool)value[0])
            {
                // A highlighted control takes the edge brush that matches the theme. These are the
                // same two keys the RAD26 edge converter returns.
                brush = ((bool)value[1]) ? (Brush)RH.Get("RFUI.Brush.RAD26Display_ControlEdge_Dark") : (Brush)RH.Get("RFUI.Brush.RAD26Display_ControlEdge_Light");
            }

            return brush;
        }
    }
}
