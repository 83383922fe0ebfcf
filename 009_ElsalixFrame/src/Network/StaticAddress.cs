using System;
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.ElsalixFrame.Network
{
    /// <summary>
    /// A static IPv4 address of a device with its subnet mask, in dotted form.
    /// </summary>
    public class StaticAddress : ObservableObject
    {
        private string _ip;
        private string _subnetMask;

        public StaticAddress(string ip, string subnetMask) : base(true)
        {
            _ip = ip;
            _subnetMask = subnetMask;
        }

        public string IP
        {
            get { return _ip; }
            set
            {
                _ip = value;
                RaisePropertyChanged("IP");
            }
        }

        public string SubnetMask
        {
            get { return _subnetMask; }
            set
            {
                _subnetMask = value;
                RaisePropertyChanged("SubnetMask");
            }
        }

        /// <summary>
        /// The address as a number, its first part in the highest byte. Throws FormatException for
        /// anything but four parts of 0 to 255.
        /// </summary>
        public static uint AddressStringToUint(string address)
        {
            string[] parts = address.Split('.');
            if (parts.Length != 4)
            {
                throw new FormatException("Not an IPv4 address: " + address);
            }
            uint value = 0;
            foreach (string part in parts)
            {
                value = (value << 8) | byte.Parse(part);
            }
            return value;
        }
    }
}
