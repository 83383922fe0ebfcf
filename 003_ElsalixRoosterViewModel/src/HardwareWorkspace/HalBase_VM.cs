using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// The HAL: its RAD and remote ports by family, the port that chains the expansions, and its
    /// logic, relay and IR connections.
    /// </summary>
    public class HalBase_VM : Device_VM
    {
        public HalBase_VM(DEVICE_MODEL model, Device host)
            : base(model, null, host, host)
        {
            _initInProgress = true;
            Family = FAMILY_TYPE.HAL;
            RadPorts = new ObservableCollection<Port_VM>();
            DRPorts = new ObservableCollection<Port_VM>();
            IONodes = new ObservableCollection<Port_VM>();
            DevicePort expansionPort = null;
            foreach (DevicePort devicePort in host.Ports)
            {
                if (devicePort.PortType == PortType.RAD)
                {
                    RadPorts.Add(new Port_VM(devicePort, FAMILY_TYPE.RAD, this));
                }
                else if (devicePort.PortType == PortType.DR)
                {
                    DRPorts.Add(new Port_VM(devicePort, FAMILY_TYPE.DR, this));
                }
                else if (expansionPort == null)
                {
                    expansionPort = devicePort;
                }
            }
            ExpansionPortVM = new ExpansionPort_VM(expansionPort, this);
            PortGroups = new ObservableCollection<PortGroup_VM>();
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.RAD, RadPorts, this));
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.DR, DRPorts, this));
            LogicPorts = addIONodes(host, DeviceControl.LOGIC_IN, DEVICE_MODEL.LogicIn, FAMILY_TYPE.LOGIC);
            RelayPorts = addIONodes(host, DeviceControl.RELAY_OUT, DEVICE_MODEL.RelayOut, FAMILY_TYPE.RELAY);
            IRPorts = addIONodes(host, DeviceControl.HAL2_IR, DEVICE_MODEL.IR, FAMILY_TYPE.IR);
            // The workspace draws each top-level device through the port it stands on; the HAL's
            // holds the HAL.
            new Port_VM(FAMILY_TYPE.HAL, null, this);
            _initInProgress = false;
        }

        public ObservableCollection<Port_VM> RadPorts { get; private set; }

        public ObservableCollection<Port_VM> DRPorts { get; private set; }

        /// <summary>
        /// The logic inputs, relay outputs and IR inputs.
        /// </summary>
        public ObservableCollection<Port_VM> IONodes { get; private set; }

        /// <summary>
        /// The logic inputs, relay outputs and IR inputs, each kind for its port view.
        /// </summary>
        public ObservableCollection<Port_VM> LogicPorts { get; private set; }

        public ObservableCollection<Port_VM> RelayPorts { get; private set; }

        public ObservableCollection<Port_VM> IRPorts { get; private set; }

        /// <summary>
        /// Puts a device of the palette's model on the HAL's first free port of its family (the
        /// palette's family is its model's); null when there is none.
        /// </summary>
        public Device_VM AddDeviceFromPalette(FAMILY_TYPE family, DEVICE_MODEL model)
        {
            return GetFirstAvailblePortByFamily(family) == null ? null : VMLocator.ConfigurationStatic.HardwareWorkspaceVM.AddDevice(model);
        }

        /// <summary>
        /// The first free port for a device of the family, on the HAL or down the expansion
        /// chain; null when none.
        /// </summary>
        public Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
        {
            ObservableCollection<Port_VM> ports = family == FAMILY_TYPE.RAD ? RadPorts : family == FAMILY_TYPE.DR ? DRPorts : null;
            if (ports != null)
            {
                foreach (Port_VM port in ports)
                {
                    if ((port.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.DEFAULT)
                    {
                        return port;
                    }
                }
            }
            if (ExpansionPortVM.Port == null)
            {
                return null;
            }
            if (ExpansionPortVM.ExpansionVM == null)
            {
                return family == FAMILY_TYPE.EXP ? ExpansionPortVM : null;
            }
            return ExpansionPortVM.ExpansionVM.GetFirstAvailblePortByFamily(family);
        }

        /// <summary>
        /// The view model of a device of the configuration; null when none stands for it.
        /// </summary>
        public Device_VM GetFirstMatchingDeviceVM(Device device)
        {
            if (IsMatch(device))
            {
                return this;
            }
            foreach (PortGroup_VM group in PortGroups)
            {
                foreach (Port_VM port in group.Ports)
                {
                    Device_VM deviceVM = port.ConfiguredDeviceVM as Device_VM;
                    if (deviceVM != null && deviceVM.IsMatch(device))
                    {
                        return deviceVM;
                    }
                }
            }
            return ExpansionPortVM.ExpansionVM != null ? ExpansionPortVM.ExpansionVM.GetFirstMatchingDeviceVM(device) : null;
        }

        public override void Cleanup()
        {
            foreach (PortGroup_VM group in PortGroups)
            {
                foreach (Port_VM port in group.Ports)
                {
                    port.Cleanup();
                }
            }
            foreach (Port_VM port in IONodes)
            {
                port.Cleanup();
            }
            base.Cleanup();
        }

        private ObservableCollection<Port_VM> addIONodes(Device host, uint deviceControlType, DEVICE_MODEL model, FAMILY_TYPE family)
        {
            ObservableCollection<Port_VM> ports = new ObservableCollection<Port_VM>();
            DeviceControlList deviceControls;
            if (host.DeviceControls.TryGetValue(deviceControlType, out deviceControls))
            {
                foreach (DeviceControl deviceControl in deviceControls)
                {
                    Port_VM port = new Port_VM(family, this, new LogicRelayIO_VM(model, family, deviceControl));
                    IONodes.Add(port);
                    ports.Add(port);
                }
            }
            return ports;
        }
    }
}
