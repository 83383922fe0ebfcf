/*
 * Mouse handlers for the expansion controls, which derived controls attach. Any mouse press
 * selects the port of the device behind the control. A double left click, or opening the context
 * menu, records a screen point one grid unit right and half a unit down from the control's
 * top-left for the next properties window. The double click then also shows that device's model
 * properties. The device is taken from the DataContext, either as a Device_VM or as a port's
 * configured device.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// What the expansion controls share: a click selects the expansion, a double-click on the
    /// device opens its properties below the control, where the context menu places them too.
    /// </summary>
    public class BaseEXPControl : UserControl
    {
        #region Event Handlers

        protected void gridRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Device_VM device = deviceVM();
            if (device != null)
            {
                VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(device.PortVM);
            }
            // Marked handled even when no device is found, so the press does not travel on to the
            // containers around the control.
            e.Handled = true;
        }

        protected void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            PropertyWinMessageManager.SetNextWindowPosition(propertiesPosition());
        }

        protected void gridDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                // The position is recorded before the command runs, so it is already in place if
                // the command opens a window.
                PropertyWinMessageManager.SetNextWindowPosition(propertiesPosition());
                Device_VM device = deviceVM();
                if (device != null)
                {
                    VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(device);
                }
            }
        }

        #endregion Event Handlers

        #region Private Methods

        private Device_VM deviceVM()
        {
            // A Port_VM whose configured device is not a Device_VM yields null, and callers then
            // do nothing.
            return DataContext as Device_VM ?? (DataContext as Port_VM)?.ConfiguredDeviceVM as Device_VM;
        }

        private Point propertiesPosition()
        {
            // The offset is in the control's own coordinates and is converted to screen pixels.
            return PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half()));
        }

        #endregion Private Methods
    }
}
