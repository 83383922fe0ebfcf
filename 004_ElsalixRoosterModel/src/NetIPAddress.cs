/*
 * Holds a HAL's IPv4 address with its subnet as a prefix length. The subnet can be given as a
 * number, a prefix string or a dotted mask. A change to the prefix raises a property change only
 * when the value differs.
 */
using System.Net;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An IPv4 address of a HAL with its subnet as a prefix length (SubnetCIDR, 24 for
    /// 255.255.255.0).
    /// </summary>
    public class NetIPAddress : NetAddress
    {
        private uint _subnetCIDR;

        public NetIPAddress(string address, NetAddress_Source source)
            : this(address, source, 24u)
        {
        }

        public NetIPAddress(string address, NetAddress_Source source, uint subnetCIDR)
            : base(address, source)
        {
            _subnetCIDR = subnetCIDR;
        }

        /// <summary>
        /// subnet is a mask in dotted form (255.255.255.0) or a prefix length (24).
        /// </summary>
        public NetIPAddress(string address, NetAddress_Source source, string subnet)
            : this(address, source, toCIDR(subnet))
        {
        }

        public uint SubnetCIDR
        {
            get { return _subnetCIDR; }
            set
            {
                if (_subnetCIDR != value)
                {
                    _subnetCIDR = value;
                    RaisePropertyChanged("SubnetCIDR", false);
                }
            }
        }

        private static uint toCIDR(string subnet)
        {
            uint cidr;
            if (uint.TryParse(subnet, out cidr))
            {
                return cidr;
            }
            byte[] mask = IPAddress.Parse(subnet).GetAddressBytes();
            cidr = 0;
            foreach (byte b in mask)
            {
                for (int bit = 7; bit >= 0 && (b & (1 << bit)) != 0; bit--)
                {
                    cidr++;
                }
            }
            return cidr;
        }
    }
}
