using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// The designer's main window (MainWindow.xaml); its menu opens the screens that no other
    /// part of the designer opens, by sending their token to the window manager with their VM.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = VMLocator.MainStatic;
        }

        #region Event Handlers

        private void TabWorkspaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source == _tabWorkspaces)
            {
                VMLocator.MainStatic.ActiveWorkspace = _tabWorkspaces.SelectedIndex == 1 ? ACTIVE_WORKSPACE.PROCESSING : ACTIVE_WORKSPACE.HARDWARE;
            }
        }

        private void MenuItemWebControls_Click(object sender, RoutedEventArgs e)
        {
            var configManager = VMLocator.ConfigurationStatic.ConfigManager;
            sendProperty("Web Controls Window", new WebControlsProperty_VM(configManager, configManager.WebManager, configManager.ThirdPartyControlManager));
        }

        private void MenuItemHALDateTime_Click(object sender, RoutedEventArgs e)
        {
            sendProperty("Device Window", new AdjustHALDateTimeProperty_VM(VMLocator.ConfigurationStatic.ConfigManager.Host.Clock));
        }

        /// <summary>
        /// The hardware controls of the selected remote (DR1, DR2, DR3 or RAD26).
        /// </summary>
        private void MenuItemHardwareControls_Click(object sender, RoutedEventArgs e)
        {
            Device_VM device = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectedDeviceVM as Device_VM;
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

        private void MenuItemPresets_Click(object sender, RoutedEventArgs e)
        {
            sendProperty("Presets Window", VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.PresetVM);
        }

        /// <summary>
        /// The linking windows: the menu item's Tag is the window's token; each binds the
        /// processing workspace's linking VM.
        /// </summary>
        private void MenuItemLinks_Click(object sender, RoutedEventArgs e)
        {
            string token = (string)((MenuItem)sender).Tag;
            MessagingPayload payload = new MessagingPayload { DataContext = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.LinkingVM };
            if (token == "Create Link Window")
            {
                VMLocator.MainStatic.OperationWinMessenger.Send(payload, token);
            }
            else
            {
                VMLocator.MainStatic.PropertyWinMessenger.Send(payload, token);
            }
        }

        #endregion Event Handlers

        private static void sendProperty(string token, object viewModel)
        {
            VMLocator.MainStatic.PropertyWinMessenger.Send(new MessagingPayload { DataContext = viewModel }, token);
        }
    }
}
