using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// One of the HAL's logic inputs, relay outputs or IR inputs: a device control whose mode
    /// (SelectedModeIndex) the property panels set.
    /// </summary>
    public class LogicRelayIO_VM : Device_VM
    {
        public LogicRelayIO_VM(DEVICE_MODEL model, FAMILY_TYPE family, DeviceControl deviceControl)
            : base(model, null, null, null)
        {
            Family = family;
            DeviceControl = deviceControl;
        }

        /// <summary>
        /// The HAL's device control that the connection stands for.
        /// </summary>
        public DeviceControl DeviceControl { get; private set; }
    }
}
