using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Base of a device's property panels in the hardware workspace.
    /// </summary>
    public class BaseHardwareProperty_VM : BaseProperty_VM
    {
        public BaseHardwareProperty_VM(Device_VM deviceVM)
            : base(WINDOW_OWNER.HARDWARE, WINDOW_FAMILY.DEFAULT)
        {
            DeviceVM = deviceVM;
        }

        /// <summary>
        /// The device the panel shows.
        /// </summary>
        public Device_VM DeviceVM { get; private set; }
    }
}
