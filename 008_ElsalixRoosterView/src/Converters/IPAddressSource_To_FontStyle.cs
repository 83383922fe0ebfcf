/*
 * Sets the font style of an IP address entry from its network source.
 */
using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a IP address source index to a font style
    /// </summary>
    [ValueConversion(typeof(NETWORK_SOURCE), typeof(FontStyle))]
    public class IPAddressSource_To_FontStyle : ValueConverterBase<IPAddressSource_To_FontStyle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            NETWORK_SOURCE source = (NETWORK_SOURCE)value;

            // Link-local and DHCP entries are drawn in italics. Static and any other source use
            // the normal style, the same split the delete visibility converter uses.
            return (
                (source == NETWORK_SOURCE.AutomaticLinkLocal)
                ||
                (source == NETWORK_SOURCE.AutomaticDHCP)
                ) ? FontStyles.Italic : FontStyles.Normal;
        }
    }
}
