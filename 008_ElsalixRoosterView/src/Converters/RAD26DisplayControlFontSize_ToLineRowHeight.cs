/*
 * Gives the line row height for a RAD26 display font size as a double.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a RAD26 display font size to a line row height
    /// </summary>
    [ValueConversion(typeof(DISPLAY_FONT_SIZE), typeof(FORMAT_TYPE))]
    class RAD26DisplayControlFontSize_ToLineRowHeight : ValueConverterBase<RAD26DisplayControlFontSize_ToLineRowHeight>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Stays 0 for any value outside the three listed sizes.
            double height = 0;
            switch ((DISPLAY_FONT_SIZE)value)
            {
                // SMALL and MEDIUM share a height of 8 through the stacked case labels, and only
                // LARGE gets the taller 11.
                case DISPLAY_FONT_SIZE.SMALL:
                case DISPLAY_FONT_SIZE.MEDIUM:
                    height = 8;
                    break;
                case DISPLAY_FONT_SIZE.LARGE:
                    height = 11;
                    break;
            }

            return height;
        }
    }
}
