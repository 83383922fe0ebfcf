/*
 * Gives the control width for a display scale: 120 at One_To_One, 180 at One_To_OneFive and 240 at
 * One_To_Two, which is 120 times the ratio each time.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts the control scale to the width
    /// </summary>
    [ValueConversion(typeof(DISPLAY_SCALE), typeof(FORMAT_TYPE))]
    class RAD26DisplayScale_ToWidth : ValueConverterBase<RAD26DisplayScale_ToWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A scale outside the three cases falls back to 240, the One_To_Two width, not the
            // smallest one.
            double width = 240;
            switch((DISPLAY_SCALE)value)
            {
                case DISPLAY_SCALE.One_To_One:
                    width = 120;
                    break;
                case DISPLAY_SCALE.One_To_OneFive:
                    width = 180;
                    break;
                case DISPLAY_SCALE.One_To_Two:
                    width = 240;
                    break;
            }

            return width;
        }
    }
}
