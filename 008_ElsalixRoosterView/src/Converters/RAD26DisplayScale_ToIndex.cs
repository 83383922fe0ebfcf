/*
 * Converts a display scale to a selector index and back: One_To_One is 0, One_To_OneFive is 1 and
 * One_To_Two is 2. Both directions use the same table, so the three scales round-trip.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts the control scale to a selector index
    /// </summary>
    [ValueConversion(typeof(DISPLAY_SCALE), typeof(int))]
    class RAD26DisplayScale_ToIndex : ValueConverterBase<RAD26DisplayScale_ToIndex>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A scale not in the switch maps to index 0, the same index as One_To_One.
            int index = 0;
            switch ((DISPLAY_SCALE)value)
            {
                case DISPLAY_SCALE.One_To_One:
                    index = 0;
                    break;
                case DISPLAY_SCALE.One_To_OneFive:
                    index = 1;
                    break;
                case DISPLAY_SCALE.One_To_Two:
                    index = 2;
                    break;
            }

            return index;
        }

        /// <summary>
        /// Mirrors DoConvert, so a selector index chosen in the view becomes the matching
        /// DISPLAY_SCALE.
        /// </summary>
        public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An index outside 0 to 2, such as -1 or 3, comes back as One_To_One.
            DISPLAY_SCALE scale = DISPLAY_SCALE.One_To_One;
            switch ((int)value)
            {
                case 0:
                    scale = DISPLAY_SCALE.One_To_One;
                    break;
                case 1:
                    scale = DISPLAY_SCALE.One_To_OneFive;
                    break;
                case 2:
                    scale = DISPLAY_SCALE.One_To_Two;
                    break;
            }

            return scale;
        }
    }
}
