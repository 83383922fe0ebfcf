/*
 * Maps a RAD26 display font size setting to a font size, returned as a double: 21.5 for SMALL, 24
 * for MEDIUM and 27 for LARGE.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a RAD26 display font size setting to a font size
    /// </summary>
    [ValueConversion(typeof(DISPLAY_FONT_SIZE), typeof(FORMAT_TYPE))]
    class RAD26DisplayControlFontSize_ToFontSize : ValueConverterBase<RAD26DisplayControlFontSize_ToFontSize>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Zero is the result for any value outside the three listed sizes, since the switch
            // has no default case.
            double size = 0;
            // The value must be a DISPLAY_FONT_SIZE, otherwise the cast throws.
            switch ((DISPLAY_FONT_SIZE)value)
            {
                case DISPLAY_FONT_SIZE.SMALL:
                    size = 21.5;
                    break;
                case DISPLAY_FONT_SIZE.MEDIUM:
                    size = 24;
                    break;
                case DISPLAY_FONT_SIZE.LARGE:
                    size = 27;
                    break;
            }

            return size;
        }
    }
}
