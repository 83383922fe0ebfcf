using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a boolean (representing if the current timezone is the current device timezone) to a font weight
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class TimeZoneCurrent_To_FontWeight : ValueConverterBase<TimeZoneCurrent_To_FontWeight>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Current device timezone is bolded; every other timezone is normal weight. The value
            // must be a boxed bool.
            return ((bool)value) ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
