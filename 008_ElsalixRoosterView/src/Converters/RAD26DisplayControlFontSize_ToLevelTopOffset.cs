/*
 * Turns a RAD26 display font size into the top offset for the level as a Thickness. Left, right
 * and bottom are 0, and the top is 6 for SMALL, 8 for MEDIUM and 10 for LARGE.
 */
using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a RAD26 display font size to the level top offset
    /// </summary>
    [ValueConversion(typeof(DISPLAY_FONT_SIZE), typeof(FORMAT_TYPE))]
    class RAD26DisplayControlFontSize_ToLevelTopOffset : ValueConverterBase<RAD26DisplayControlFontSize_ToLevelTopOffset>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The default equals the SMALL offset, so a size not in the switch gets a top margin
            // of 6 rather than the medium 8.
            Thickness thick = new Thickness(0,6,0,0);
            switch ((DISPLAY_FONT_SIZE)value)
            {
                case DISPLAY_FONT_SIZE.SMALL:
                    thick = new Thickness(0,6,0,0);
                    break;
                case DISPLAY_FONT_SIZE.MEDIUM:
                    thick = new Thickness(0,8,0,0);
                    break;
                case DISPLAY_FONT_SIZE.LARGE:
                    thick = new Thickness(0,10,0,0);
                    break;
            }

            return thick;
        }
    }
}
