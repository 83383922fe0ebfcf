/*
 * Mirrors a StaticAddress's IP and subnet mask as bindable string properties and follows later
 * changes to it through a PropertyObserver. IsMatch tests whether a given address pair equals the
 * current one.
 */
using System;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Network;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class StaticIPAndSubnetMask : ViewModelBase
    {
        /// <summary>
        /// Leaves both values null and registers no observer.
        /// </summary>
        public StaticIPAndSubnetMask() { }

        public StaticIPAndSubnetMask(StaticAddress staticAddress)
        {
            StaticIP = staticAddress.IP;
            SubnetMask = staticAddress.SubnetMask;

            _observer = new PropertyObserver<StaticAddress>(staticAddress)
                .RegisterHandler(n => n.IP, n => StaticIP = n.IP)
                .RegisterHandler(n => n.SubnetMask, n => SubnetMask = n.SubnetMask);
        }

        public string StaticIP
        {
            get
            {
                return _staticIP;
            }
            set
            {
                _staticIP = value;
                RaisePropertyChanged("StaticIP");
            }
        }

        public string SubnetMask
        {
            get
            {
                return _subnetMask;
            }
            set
            {
                _subnetMask = value;
                RaisePropertyChanged("SubnetMask");
            }
        }

        /// <summary>
        /// True only when both strings compare equal by String.Compare; two nulls also count as
        /// equal.
        /// </summary>
        public bool IsMatch(string IP, string Subnet)
        {
            return (String.Compare(IP, this.StaticIP) == 0) && (String.Compare(Subnet, this.SubnetMask) == 0);
        }

        /// <summary>
        /// Holds the observer that keeps the two properties in step with the StaticAddress.
        /// </summary>
        private PropertyObserver<StaticAddress> _observer;
        private string _staticIP;
        private string _subnetMask;
    }
}
