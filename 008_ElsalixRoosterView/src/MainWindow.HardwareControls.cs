using System.Linq;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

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
                case DEVICE_MODEL.DR1:
                    sendProperty("Hardware Control Window", new DR1ControlProperty_VM(device));
                    break;
                case DEVICE_MODEL.DR2:
                    sendProperty("Hardware Control Window", new DR2ControlProperty_VM(device));
                    break;
                case DEVICE_MODEL.DR3:
                    sendProperty("Hardware Control Window", new DR3ControlProperty_VM(device));
                    break;
                case DEVICE_MODEL.RAD26:
                    sendProperty("Hardware Control Window", new RAD26ControlProperty_VM(device));
                    break;
            }
        }
    }
}
