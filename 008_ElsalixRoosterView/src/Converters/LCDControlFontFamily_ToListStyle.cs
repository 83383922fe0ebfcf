/*
 * Chooses the LCD list text style for a font family. TIMES gets its own style, and every other
 * family gets the Arial style. Each style is fetched through RH.
 */
using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a font family to a LCD text style for the list text.
    /// </summary>
    [ValueConversion(typeof(FONT_FAMILY), typeof(Style))]
    class LCDControlFontFamily_ToListStyle : ValueConverterBase<LCDControlFontFamily_ToListStyle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Style style = null;
            // The value must be a FONT_FAMILY, or the cast throws before any style is looked up.
            switch ((FONT_FAMILY)value)
            {
                case FONT_FAMILY.TIMES:
                    style = (Style)RH.Get("Style.TextBlock.LCD_List_Times");
                    break;
                // The default branch catches every family other than TIMES, so new enum members
                // also get the Arial list style.
                default:
                    style = (Style)RH.Get("Style.TextBlock.LCD_List_Arial");
                    break;
            }

            return style;
        }
    }
}
