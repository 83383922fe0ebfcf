using System;

using System.Windows.Data;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a static IP address count to whether more static IPs can be added or not
    /// </summary>
    [ValueConversion(typeof(int), typeof(bool))]
    public class CanAddMoreStaticIPs : ValueConverterBase<CanAddMoreStaticIPs>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // At most 8 static addresses are allowed; a count of 7 still allows one more, while 8
            // disables adding.
            return (int)value < 8;
        }
    }
}
