using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// Makes the hardware workspace's view models: a device's by its model and family, and its
    /// property and control configuration panels.
    /// </summary>
    public static partial class HardwareVMManager
    {
        /// <summary>
        /// The view model of the device on the port; for a free port a placeholder of model
        /// DEFAULT (EXP0 on an expansion port).
        /// </summary>
        public static Device_VM CreateDeviceVM(Port_VM portVM, Device device)
        {
            if (device == null)
            {
                if (portVM.Family == FAMILY_TYPE.EXP)
                {
                    return new ExpansionBase_VM(DEVICE_MODEL.EXP0, portVM, null);
                }
                Device_VM placeholder = new Device_VM(DEVICE_MODEL.DEFAULT, portVM, null, null);
                placeholder.Family = portVM.Family;
                return placeholder;
            }
            DEVICE_MODEL model = Model_IDConverters.GetDeviceModel(device.ModelID);
            switch (device.Family)
            {
                case DeviceFamily.DR:
                    return new DigitalRemote_VM(model, portVM, device);
                case DeviceFamily.Expansion:
                    Device_VM expVM = null;
                    createExp1VM(model, portVM, device, ref expVM);
                    return expVM ?? new ExpansionBase_VM(model, portVM, device);
                case DeviceFamily.ExpansionX:
                    return new ExpansionBase_VM(model, portVM, device);
                case DeviceFamily.Host:
                    return new HalBase_VM(model, device);
                default:
                    Device_VM radVM = null;
                    createRadVM(model, portVM, device, ref radVM);
                    if (radVM == null)
                    {
                        radVM = new Device_VM(model, portVM, device, device);
                        radVM.Family = FAMILY_TYPE.RAD;
                    }
                    return radVM;
            }
        }

        /// <summary>
        /// The view models of the RADs and the EXP1 (Rad_VM, Exp1_VM) with their audio, given by
        /// HardwareVMManager.Rad.cs; without it a RAD is shown as a plain device and an EXP1 as
        /// an expansion.
        /// </summary>
        static partial void createRadVM(DEVICE_MODEL model, Port_VM portVM, Device device, ref Device_VM deviceVM);

        static partial void createExp1VM(DEVICE_MODEL model, Port_VM portVM, Device device, ref Device_VM deviceVM);

        /// <summary>
        /// The RAD26's control configuration panel (it stands on Rad_VM), given by
        /// HardwareVMManager.Rad.cs.
        /// </summary>
        static partial void createRAD26ControlPropertyVM(Device_VM deviceVM, ref BaseHardwareProperty_VM propertyVM);

        /// <summary>
        /// The device's property panel: the logic, relay and IR connections have panels of their
        /// own; the others show the common device panel.
        /// </summary>
        public static BaseHardwareProperty_VM CreateDevicePropertyVM(Device_VM deviceVM)
        {
            switch (deviceVM.Model)
            {
                case DEVICE_MODEL.LogicIn:
                    return new LogicInProperty_VM(deviceVM);
                case DEVICE_MODEL.RelayOut:
                    return new RelayOutProperty_VM(deviceVM);
                case DEVICE_MODEL.IR:
                    return new IRProperty_VM(deviceVM);
                case DEVICE_MODEL.DR1:
                    return new DR1Property_VM(deviceVM);
                case DEVICE_MODEL.DR2:
                    return new DR2Property_VM(deviceVM);
                case DEVICE_MODEL.DR3:
                    return new DR3Property_VM(deviceVM);
                case DEVICE_MODEL.DR4:
                    return new DR4Property_VM(deviceVM);
                case DEVICE_MODEL.DR5:
                    return new DR5Property_VM(deviceVM);
                default:
                    return new BaseHardwareProperty_VM(deviceVM);
            }
        }

        /// <summary>
        /// The control configuration panel of a remote or a RAD26; null for other devices.
        /// </summary>
        public static BaseHardwareProperty_VM CreateDeviceControlPropertyVM(Device_VM deviceVM)
        {
            switch (deviceVM.Model)
            {
                case DEVICE_MODEL.DR1:
                    return new DR1ControlProperty_VM(deviceVM);
                case DEVICE_MODEL.DR2:
                    return new DR2ControlProperty_VM(deviceVM);
                case DEVICE_MODEL.DR3:
                    return new DR3ControlProperty_VM(deviceVM);
                default:
                    BaseHardwareProperty_VM propertyVM = null;
                    createRAD26ControlPropertyVM(deviceVM, ref propertyVM);
                    return propertyVM;
            }
        }
    }
}
