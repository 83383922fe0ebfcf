/*
 * Sets the font weight of an IP address entry from its network source.
 */
using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts an IP address source index to a font weight
    /// </summary>
    [ValueConversion(typeof(NETWORK_SOURCE), typeof(FontWeight))]
    public class IPAddressSource_To_FontWeight : ValueConverterBase<IPAddressSource_To_FontWeight>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            NETWORK_SOURCE source = (NETWORK_SOURCE)value;

            // AutomaticLinkLocal and AutomaticDHCP entries are drawn bold. Static and any other
            // source stay at normal weight, matching the split used by the style and delete
            // visibility converters.
            return (
                (source == NETWORK_SOURCE.AutomaticLinkLocal)
                ||
                (source == NETWORK_SOURCE.AutomaticDHCP)
                ) ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
