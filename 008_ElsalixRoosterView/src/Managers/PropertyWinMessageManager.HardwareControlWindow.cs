/*
 * Adds the DR1 and RAD26 control VMs to the hardware control window table, both opening the one
 * shared HardwareControlWindow.
 */
using Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The generic hardware control window, for DR1 and RAD26.
        /// </summary>
        partial void registerGenericHardwareControlWindow()
        {
            // The as cast hands the window null when the VM is not a HardwareControlProperty_VM.
            _hardwareControlWindows["DR1ControlProperty_VM"] = vm => new HardwareControlWindow(vm as HardwareControlProperty_VM);
            _hardwareControlWindows["RAD26ControlProperty_VM"] = vm => new HardwareControlWindow(vm as HardwareControlProperty_VM);
        }
    }
}
