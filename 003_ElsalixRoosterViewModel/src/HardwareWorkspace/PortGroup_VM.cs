using Elsalix.Rooster.ViewModel.Enums;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// Hardware Port Group represents a grouping on Hardware Ports based
    /// on the group of ports for an expansion device "seat" type
    /// </summary>
    public class PortGroup_VM : ViewModelBase
    {
        #region Constructors
        /// <summary>
        /// Ports is kept as the given collection rather than copied, so changes to it show up in
        /// the group.
        /// </summary>
        public PortGroup_VM(FAMILY_TYPE family, ObservableCollection<Port_VM> portCollection, Device_VM deviceVM = null)
        {
            Family = family;

            Ports = portCollection;
            DeviceVM = deviceVM;
        }

        #endregion

        #region Properties
        /// <summary>
        /// For population of the seat structure
        /// The DeviceVM of this group, the Host device, is unable to populate
        /// the seats list as a Bootstrap prop.
        /// </summary>
        private Device_VM _deviceVM;
        /// <summary>
        /// Null unless given to the constructor or set later.
        /// </summary>
        public Device_VM DeviceVM
        {
            get { return _deviceVM; }
            set
            {
                _deviceVM = value;
                base.RaisePropertyChanged("DeviceVM");
            }
        }

        /// <summary>
        /// Collection of PortVMs for a Device
        /// </summary>
        public ObservableCollection<Port_VM> Ports { get; private set; }

        /// <summary>
        /// The ports, as the palettes' trees show them under the group.
        /// </summary>
        public ObservableCollection<Port_VM> Children
        {
            get { return Ports; }
        }

        private FAMILY_TYPE _family;
        public FAMILY_TYPE Family
        {
            get { return _family; }
            set
            {
                _family = value;
                base.RaisePropertyChanged("Family");
            }
        }
        #endregion
    }
}
