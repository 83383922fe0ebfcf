/*
 * Returns the RAD26 display control edge brush for a dark theme flag, fetched through RH by key.
 */
using System;

using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a dark boolean to the RAD26 display control edge brush
    /// </summary>
    [ValueConversion(typeof(DISPLAY_FONT_SIZE), typeof(FORMAT_TYPE))]
    class RAD26DisplayControl_IsDark_Edge : ValueConverterBase<RAD26DisplayControl_IsDark_Edge>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False gives the light edge brush and true gives the dark one. The same two keys are
            // used by RAD26DisplayHighlightToHighlightColor.
            if ((bool)value == false)
            {
                return RH.Get("RFUI.Brush.RAD26Display_ControlEdge_Light");
            }
            return RH.Get("RFUI.Brush.RAD26Display_ControlEdge_Dark");
        }
    }
}
