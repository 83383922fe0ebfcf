/*
 * Maps an enabled flag to an index in a two-entry selector and back again. True is index 0 and
 * false is index 1.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts an enabled boolean to a selector index
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(int))]
    public class EnabledBoolToSelectorIndex : ValueConverterBase<EnabledBoolToSelectorIndex>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return 0;
            else
                return 1;
        }

        public override object DoConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only index 0 maps back to true. Index 1, -1 or any other number gives false, so the
            // round trip is exact only for 0 and 1.
            if ((int)value == 0) return true;
            return false;
        }
    }
}
