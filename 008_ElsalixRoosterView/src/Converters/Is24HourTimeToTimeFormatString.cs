/*
 * Returns a time-only format pattern chosen by a bool. True gives 24-hour H:mm:ss, and false gives
 * h:mm:ss with the tt designator, for example 2:05:09 PM.
 */
using System;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class Is24HourTimeToTimeFormatString : BridaNix.Converters.ValueConverterBase<Is24HourTimeToTimeFormatString>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
                return "H:mm:ss";
            else
                return "h:mm:ss tt";
        }
    }
}
