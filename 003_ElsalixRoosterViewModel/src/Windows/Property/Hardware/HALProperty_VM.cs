using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using GalaSoft.MvvmLight.CommandWpf;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// View model for the HAL's network settings window: DHCP or static addressing, the static
    /// addresses with their subnet masks, the default gateway and the two DNS servers, each change
    /// going to the connected HAL through its Host.
    /// </summary>
    public class HALProperty_VM : BaseProperty_VM
    {
        private readonly Host _host;

        public HALProperty_VM(Host host) : base(WINDOW_OWNER.HARDWARE)
        {
            _host = host;
            StaticIPAndSubnetMasks = new ObservableCollection<StaticIPAndSubnetMask>();
            updateStaticIPs();

            _host.NetIPAddressList.CollectionChanged += IPAddresses_CollectionChanged;
            _host.NetGatewayList.CollectionChanged += Gateways_CollectionChanged;
            _host.NetDNSList.CollectionChanged += DNS_CollectionChanged;
            _host.PropertyChanged += Host_PropertyChanged;

            AddStaticIP = new RelayCommand<StaticIPAndSubnetMask>(a => _host.AddIPAddress(a.StaticIP, a.SubnetMask));
            SetDefaultGateway = new RelayCommand<string>(address =>
                setAt(_host.NetGatewayList, 0, address, _host.AddGateway, _host.MoveGatewayPriorityUp));
            SetPreferredDNSAddress = new RelayCommand<string>(address =>
                setAt(_host.NetDNSList, 0, address, _host.AddDNS, _host.MoveDNSPriorityUp));
            SetAlternateDNSAddress = new RelayCommand<string>(address =>
                setAt(_host.NetDNSList, 1, address, _host.AddDNS, _host.MoveDNSPriorityUp));
        }

        #region Public Properties
        /// <summary>
        /// The HAL's static addresses (link-local and DHCP addresses are not listed).
        /// </summary>
        public ObservableCollection<StaticIPAndSubnetMask> StaticIPAndSubnetMasks { get; private set; }

        public bool IsDHCPEnabled
        {
            get { return _host.DHCPEnabled; }
            set { _host.DHCPEnabled = value; }
        }

        /// <summary>
        /// The gateway of the highest priority, or "".
        /// </summary>
        public string DefaultGateway
        {
            get { return addressAt(_host.NetGatewayList, 0); }
        }

        public string PreferredDNSAddress
        {
            get { return addressAt(_host.NetDNSList, 0); }
        }

        public string AlternateDNSAddress
        {
            get { return addressAt(_host.NetDNSList, 1); }
        }

        public RelayCommand<StaticIPAndSubnetMask> AddStaticIP { get; private set; }
        public RelayCommand<string> SetDefaultGateway { get; private set; }
        public RelayCommand<string> SetPreferredDNSAddress { get; private set; }
        public RelayCommand<string> SetAlternateDNSAddress { get; private set; }
        #endregion

        /// <summary>
        /// Without DHCP the HAL is reached only at its static addresses, so DHCP may be switched off
        /// only once it has one.
        /// </summary>
        public bool IsOKToDisableDHCP()
        {
            return StaticIPAndSubnetMasks.Count > 0;
        }

        public override void Cleanup()
        {
            _host.NetIPAddressList.CollectionChanged -= IPAddresses_CollectionChanged;
            _host.NetGatewayList.CollectionChanged -= Gateways_CollectionChanged;
            _host.NetDNSList.CollectionChanged -= DNS_CollectionChanged;
            _host.PropertyChanged -= Host_PropertyChanged;
            base.Cleanup();
        }

        #region Private Methods
        private static string addressAt(NetAddressList list, int index)
        {
            return list.Count > index ? list[index].Address : string.Empty;
        }

        /// <summary>
        /// Puts address at index of the priority list: an address the list lacks is added, and it
        /// is moved up to its place (the addresses that were there move down a place).
        /// </summary>
        private static void setAt(NetAddressList list, int index, string address,
            Action<string> add, Action<int> moveUp)
        {
            if (!list.Any(a => a.Address == address))
            {
                add(address);
            }
            int position = list.Select(a => a.Address).ToList().IndexOf(address);
            for (int i = position; i > index; i--)
            {
                moveUp(i);
            }
        }

        private void updateStaticIPs()
        {
            StaticIPAndSubnetMasks.Clear();
            foreach (NetIPAddress address in _host.NetIPAddressList.Where(a => a.Source == NetAddress_Source.Static))
            {
                uint mask = address.SubnetCIDR == 0 ? 0 : uint.MaxValue << (int)(32 - address.SubnetCIDR);
                StaticIPAndSubnetMasks.Add(new StaticIPAndSubnetMask
                {
                    StaticIP = address.Address,
                    SubnetMask = string.Join(".", new[] { mask >> 24, (mask >> 16) & 255, (mask >> 8) & 255, mask & 255 })
                });
            }
        }

        private void IPAddresses_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updateStaticIPs();
        }

        private void Gateways_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("DefaultGateway");
        }

        private void DNS_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("PreferredDNSAddress");
            RaisePropertyChanged("AlternateDNSAddress");
        }

        private void Host_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DHCPEnabled")
            {
                RaisePropertyChanged("IsDHCPEnabled");
            }
        }
        #endregion
    }
}
