/*
 * Turns a RAD26 display font size into a Thickness for the image offset. The left is fixed at 3
 * and the top grows by 2 per size: 3 for SMALL, 5 for MEDIUM, 7 for LARGE.
 */
using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a RAD26 display font size to the image top offset
    /// </summary>
    [ValueConversion(typeof(DISPLAY_FONT_SIZE), typeof(FORMAT_TYPE))]
    class RAD26DisplayControlFontSize_ToImageTopOffset : ValueConverterBase<RAD26DisplayControlFontSize_ToImageTopOffset>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Thickness takes left, top, right and bottom in that order. The default equals the
            // MEDIUM offset, so a size not in the switch is placed like medium.
            Thickness thick = new Thickness(3, 5, 0, 0);
            switch ((DISPLAY_FONT_SIZE)value)
            {
                case DISPLAY_FONT_SIZE.SMALL:
                    thick = new Thickness(3,3,0,0);
                    break;
                case DISPLAY_FONT_SIZE.MEDIUM:
                    thick = new Thickness(3,5,0,0);
                    break;
                case DISPLAY_FONT_SIZE.LARGE:
                    thick = new Thickness(3,7,0,0);
                    break;
            }

            return thick;
        }
    }
}
