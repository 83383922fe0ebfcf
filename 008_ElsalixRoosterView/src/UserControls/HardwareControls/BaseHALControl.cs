/*
 * Handlers for the HAL controls, which derived controls attach. A double click on the header or a
 * click on the properties button records a screen point just below the clicked element, then shows
 * the model properties of the device in the DataContext. Opening the context menu records a point
 * below the whole control instead. The point is one grid unit right and half a unit below the
 * element's bottom edge.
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
    /// What the HAL controls share: their header and properties button open the HAL's
    /// properties window below the header, and the header's context menu places it there too.
    /// </summary>
    public class BaseHALControl : UserControl
    {
        #region Event Handlers

        protected void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                showDeviceProperties(sender as FrameworkElement);
                // Only a double click is consumed; single clicks pass on to other handlers.
                e.Handled = true;
            }
        }

        protected void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            PropertyWinMessageManager.SetNextWindowPosition(propertiesPosition(this));
        }

        protected void Properties_Click(object sender, RoutedEventArgs e)
        {
            showDeviceProperties(sender as FrameworkElement);
        }

        #endregion Event Handlers

        #region Private Methods

        private void showDeviceProperties(FrameworkElement below)
        {
            // Falls back to the whole control when the sender is not a FrameworkElement.
            PropertyWinMessageManager.SetNextWindowPosition(propertiesPosition(below ?? this));
            // A Device_VM directly, or a port's configured device if it is a Device_VM; otherwise
            // nothing is shown.
            Device_VM device = DataContext as Device_VM ?? (DataContext as Port_VM)?.ConfiguredDeviceVM as Device_VM;
            if (device != null)
            {
                VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(device);
            }
        }

        private static Point propertiesPosition(FrameworkElement element)
        {
            // For an element 30 pixels high, the point lies half a grid unit plus 30 pixels below
            // its top, which is just under its bottom edge.
            return element.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + element.ActualHeight));
        }

        #endregion Private Methods
    }
}
