using System.Linq;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The hardware control window of the selected remote (DR1, DR2, DR3 or RAD26).
        /// </summary>
        partial void openHardwareControls()
        {
            object selected = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectionManager.CurrentSelection.FirstOrDefault();
            Device_VM device = selected as Device_VM ?? (selected as Port_VM)?.ConfiguredDeviceVM as Device_VM;
            if (device == null)
            {
                return;
            }
            switch (device.Model)
            {
                // The device's own control VM, so that each click finds its open window and the
                // window is closed with the device.
                case DEVICE_MODEL.DR1:
                case DEVICE_MODEL.DR2:
                case DEVICE_MODEL.DR3:
                case DEVICE_MODEL.RAD26:
                    sendProperty("Hardware Control Window", device.ControlPropertyVM);
                    break;
            }
        }
    }
}
