/*
 * Gives bodies to the partial hooks that CreateDeviceVM and CreateDeviceControlPropertyVM call,
 * each filling its ref parameter with a RAD, EXP1 or RAD26 panel view model.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// The RADs' and the EXP1's view models, which show the RADs' audio ports and their blocks.
    /// </summary>
    public static partial class HardwareVMManager
    {
        /// <summary>
        /// Reached for every family other than DR, Expansion, ExpansionX and Host; it always
        /// assigns, so the caller's plain-device fallback is skipped.
        /// </summary>
        static partial void createRadVM(DEVICE_MODEL model, Port_VM portVM, Device device, ref Device_VM deviceVM)
        {
            deviceVM = new Rad_VM(model, portVM, device);
        }

        static partial void createExp1VM(DEVICE_MODEL model, Port_VM portVM, Device device, ref Device_VM deviceVM)
        {
            deviceVM = new Exp1_VM(model, portVM, device);
        }

        static partial void createRAD26ControlPropertyVM(Device_VM deviceVM, ref BaseHardwareProperty_VM propertyVM)
        {
            // Other models leave propertyVM null, so CreateDeviceControlPropertyVM returns null
            // for them.
            if (deviceVM.Model == DEVICE_MODEL.RAD26)
            {
                propertyVM = new RAD26ControlProperty_VM(deviceVM);
            }
        }
    }
}
