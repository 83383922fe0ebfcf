using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// The designer's main window (MainWindow.xaml); its menu opens the screens that no other
    /// part of the designer opens, by sending their token to the window manager with their VM
    /// (MainWindow.*.cs, one file per part of the designer).
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = VMLocator.MainStatic;
            showWorkspaces();
            showProcessingWorkspace();
        }

        #region Event Handlers

        private void TabWorkspaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source == _tabWorkspaces)
            {
                VMLocator.MainStatic.ActiveWorkspace = _tabWorkspaces.SelectedIndex == 1 ? ACTIVE_WORKSPACE.Processing : ACTIVE_WORKSPACE.Hardware;
            }
        }

        private void MenuItemWebControls_Click(object sender, RoutedEventArgs e)
        {
            openWebControls();
        }

        private void MenuItemHALDateTime_Click(object sender, RoutedEventArgs e)
        {
            openHALDateTime();
        }

        private void MenuItemNetworkSettings_Click(object sender, RoutedEventArgs e)
        {
            openNetworkSettings();
        }

        private void MenuItemHardwareControls_Click(object sender, RoutedEventArgs e)
        {
            openHardwareControls();
        }

        private void MenuItemPresets_Click(object sender, RoutedEventArgs e)
        {
            openPresets();
        }

        /// <summary>
        /// The linking windows: the menu item's Tag is the window's token.
        /// </summary>
        private void MenuItemLinks_Click(object sender, RoutedEventArgs e)
        {
            openLinkWindow((string)((MenuItem)sender).Tag);
        }

        #endregion Event Handlers

        #region Parts

        partial void showWorkspaces();
        partial void showProcessingWorkspace();
        partial void openWebControls();
        partial void openHALDateTime();
        partial void openNetworkSettings();
        partial void openHardwareControls();
        partial void openPresets();
        partial void openLinkWindow(string token);

        private static void sendProperty(string token, object viewModel)
        {
            VMLocator.MainStatic.PropertyWinMessenger.Send(new MessagingPayload { DataContext = viewModel }, token);
        }

        #endregion Parts
    }
}
