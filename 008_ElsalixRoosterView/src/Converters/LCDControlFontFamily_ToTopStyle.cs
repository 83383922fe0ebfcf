using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a font family to a LCD text style for the top text.
    /// </summary>
    [ValueConversion(typeof(FONT_FAMILY), typeof(Style))]
    class LCDControlFontFamily_ToTopStyle : ValueConverterBase<LCDControlFontFamily_ToTopStyle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Times New Roman has its own top style; every other font family falls back to
            // the Arial style.
            switch ((FONT_FAMILY)value)
            {
                case FONT_FAMILY.TIMES:
                    return RH.Get("Style.TextBlock.LCD_Top_Times");
                default:
                    return RH.Get("Style.TextBlock.LCD_Top_Arial");
            }
        }
    }
}
