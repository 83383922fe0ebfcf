using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// An expansion: the RAD ports it offers and the port that chains the next expansion. The
    /// EXP0 placeholder stands at the free end of a chain.
    /// </summary>
    public class ExpansionBase_VM : Device_VM
    {
        private EXP_BUS_TYPE _busType = EXP_BUS_TYPE.ETHERNET;

        public ExpansionBase_VM(DEVICE_MODEL model, Port_VM port, Device device)
            : base(model, port, device, device)
        {
            _initInProgress = true;
            Family = FAMILY_TYPE.EXP;
            Rads = new ObservableCollection<Port_VM>();
            PortGroups = new ObservableCollection<PortGroup_VM>();
            if (device != null)
            {
                DevicePort expansionPort = null;
                foreach (DevicePort devicePort in device.Ports)
                {
                    if (devicePort.PortType == PortType.RAD || devicePort.PortType == PortType.DR)
                    {
                        Rads.Add(new Port_VM(devicePort, FAMILY_TYPE.RAD, this));
                    }
                    else if (expansionPort == null)
                    {
                        expansionPort = devicePort;
                    }
                }
                ExpansionPortVM = new ExpansionPort_VM(expansionPort, this);
            }
            _initInProgress = false;
        }

        /// <summary>
        /// The ports for RADs and remotes.
        /// </summary>
        public ObservableCollection<Port_VM> Rads { get; private set; }

        public EXP_BUS_TYPE BusType
        {
            get { return _busType; }
            set
            {
                _busType = value;
                RaisePropertyChanged("BusType");
            }
        }

        /// <summary>
        /// The first free port for a device of the family here or down the chain; null when none.
        /// </summary>
        public virtual Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
        {
            if (family == FAMILY_TYPE.RAD || family == FAMILY_TYPE.DR)
            {
                foreach (Port_VM port in Rads)
                {
                    if ((port.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.DEFAULT)
                    {
                        return port;
                    }
                }
            }
            return nextExpansion(family == FAMILY_TYPE.EXP) ? ExpansionPortVM : chained() != null ? chained().GetFirstAvailblePortByFamily(family) : null;
        }

        /// <summary>
        /// The view model of the device, here or down the chain; null when none stands for it.
        /// </summary>
        public virtual Device_VM GetFirstMatchingDeviceVM(Device device)
        {
            if (IsMatch(device))
            {
                return this;
            }
            foreach (Port_VM port in Rads)
            {
                Device_VM deviceVM = port.ConfiguredDeviceVM as Device_VM;
                if (deviceVM != null && deviceVM.IsMatch(device))
                {
                    return deviceVM;
                }
            }
            return chained() != null ? chained().GetFirstMatchingDeviceVM(device) : null;
        }

        /// <summary>
        /// The view model of the audio port down the chain; null when none. An expansion with RAD
        /// audio (Exp1_VM) looks on its RADs first.
        /// </summary>
        public virtual AudioPort_VM GetFirstMatchingAudioPortVM(AudioPort audioPort)
        {
            return chained() != null ? chained().GetFirstMatchingAudioPortVM(audioPort) : null;
        }

        public override void Cleanup()
        {
            foreach (Port_VM port in Rads)
            {
                port.Cleanup();
            }
            base.Cleanup();
        }

        /// <summary>
        /// The expansion chained after this one; null at the end of the chain.
        /// </summary>
        private ExpansionBase_VM chained()
        {
            return ExpansionPortVM != null && ExpansionPortVM.Port != null ? ExpansionPortVM.ExpansionVM : null;
        }

        /// <summary>
        /// True when a wanted expansion port is the free one after this expansion.
        /// </summary>
        private bool nextExpansion(bool wanted)
        {
            return wanted && ExpansionPortVM != null && ExpansionPortVM.Port != null && ExpansionPortVM.ExpansionVM == null;
        }
    }
}
