/*
 * Returns a date-time format pattern chosen by a bool. True gives 24-hour "H" (for example
 * 14:05:09), and false gives 12-hour "h" with the "tt" AM/PM designator (2:05:09 PM).
 */
using System;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters
{
    public class Is24HourTimeToDateTimeFormatString : BridaNix.Converters.ValueConverterBase<Is24HourTimeToDateTimeFormatString>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
                return "MMMM dd, yyyy  H:mm:ss";
            else
                return "MMMM dd, yyyy  h:mm:ss tt";
        }
    }
}
