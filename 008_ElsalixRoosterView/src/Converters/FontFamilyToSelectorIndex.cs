/*
 * Maps a FONT_FAMILY to a selector index and back, with TIMES as 0 and ARIAL as 1. In either
 * direction, the result falls back to TIMES or 0 when the base reports the value as not valid, or
 * when the value has no case.
 */
using System;

using Elsalix.Rooster.ViewModel.Enums;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class FontFamilyToSelectorIndex : BridaNix.Converters.ValueConverterBase<FontFamilyToSelectorIndex>
    {
        /// <summary>
        /// DoConvert reads these two fields, but DoConvertBack matches the literals 0 and 1.
        /// Changing either field breaks the round trip unless the cases in the back conversion
        /// change with it.
        /// </summary>
        private int arialSelection = 1;
        private int timesSelection = 0;

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int retValue = timesSelection;

            if (IsValueValid)
            {
                switch ((FONT_FAMILY)value)
                {
                    case FONT_FAMILY.TIMES:
                        retValue = timesSelection;
                        break;

                    case FONT_FAMILY.ARIAL:
                        retValue = arialSelection;
                        break;
                }
            }
            return retValue;
        }
        public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            FONT_FAMILY retValue = FONT_FAMILY.TIMES;

            if (IsValueValid)
            {
                // The value must be a boxed int. An index such as 2 matches no case and returns
                // TIMES, the same as index 0.
                switch ((int)value)
                {
                    case 0:
                        retValue = FONT_FAMILY.TIMES;
                        break;

                    case 1:
                        retValue = FONT_FAMILY.ARIAL;
                        break;
                }
            }
            return retValue;
        }
    }
}
