/*
 * Gives the row height for a RAD26 display font size as a double: 28 for SMALL, 32 for MEDIUM and
 * 35 for LARGE.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a RAD26 display font size to a row height
    /// </summary>
    [ValueConversion(typeof(DISPLAY_FONT_SIZE), typeof(FORMAT_TYPE))]
    class RAD26DisplayControlFontSize_ToRowHeight : ValueConverterBase<RAD26DisplayControlFontSize_ToRowHeight>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Zero is the result for any size outside the three cases, because the switch has no
            // default.
            double height = 0;
            switch((DISPLAY_FONT_SIZE)value)
            {
                case DISPLAY_FONT_SIZE.SMALL:
                    height = 28;
                    break;
                case DISPLAY_FONT_SIZE.MEDIUM:
                    height = 32;
                    break;
                case DISPLAY_FONT_SIZE.LARGE:
                    height = 35;
                    break;
            }

            return height;
        }
    }
}
