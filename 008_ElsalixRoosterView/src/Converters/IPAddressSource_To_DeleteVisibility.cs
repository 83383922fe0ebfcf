/*
 * Decides from an IP address entry's network source whether its delete control is shown.
 */
using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts an ip address source index to a visibility
    /// </summary>
    [ValueConversion(typeof(NETWORK_SOURCE), typeof(Visibility))]
    public class IPAddressSource_To_DeleteVisibility : ValueConverterBase<IPAddressSource_To_DeleteVisibility>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            NETWORK_SOURCE source = (NETWORK_SOURCE)value;

            // The two automatic sources, AutomaticLinkLocal and AutomaticDHCP, collapse the
            // control. Static and any other value show it. The font style and font weight
            // converters use the same split.
            return (
                (source == NETWORK_SOURCE.AutomaticLinkLocal)
                ||
                (source == NETWORK_SOURCE.AutomaticDHCP)
                ) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
