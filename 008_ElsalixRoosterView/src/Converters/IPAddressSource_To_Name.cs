/*
 * Turns a network source into its localized display name. Each of the three sources has its own
 * string key fetched through SH.
 */
using System;

using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts an IP address source to a string name
    /// </summary>
    [ValueConversion(typeof(NETWORK_SOURCE), typeof(string))]
    public class IPAddressSource_To_Name : ValueConverterBase<IPAddressSource_To_Name>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts empty, so a value that matches none of the three cases shows as a blank label
            // rather than failing.
            string retVal = "";

            // The cast throws on a null or non-enum value. There is no default case, so any other
            // enum value keeps the empty string.
            switch ((NETWORK_SOURCE)value)
            {
                case NETWORK_SOURCE.AutomaticLinkLocal:
                    retVal = SH.Get("String.HWPropWin.HAL.LBL.Network_Source_LinkLocal");
                    break;
                case NETWORK_SOURCE.AutomaticDHCP:
                    retVal = SH.Get("String.HWPropWin.HAL.LBL.Network_Source_DHCP");
                    break;
                case NETWORK_SOURCE.Static:
                    retVal = SH.Get("String.HWPropWin.HAL.LBL.Network_Source_Static");
                    break;
            }

            return retVal;
        }
    }
}
