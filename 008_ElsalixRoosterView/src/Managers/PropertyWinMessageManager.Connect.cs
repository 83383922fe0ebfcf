using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Elsalix.BridaNix.Utilities;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        private PropertyObserver<Framework_VM> _busyObserver;

        /// <summary>
        /// The connect window (the HALs found, by name and address, and Connect), the report of a
        /// HAL that doesn't answer, and the designer busy while the framework's BusyOperation
        /// (connecting, disconnecting) is under way.
        /// </summary>
        partial void registerConnectWindows(Framework_VM main)
        {
            register(main.PropertyWinMessenger, "Connect Window", connectWindow);
            main.PromptWinMessenger.Register<MessagingPayload>(this, "HostConnectFailed", hostConnectFailed);
            _busyObserver = new PropertyObserver<Framework_VM>(main).RegisterHandler(n => n.BusyOperation, n =>
            {
                if (n.BusyOperation == BUSY_OPERATION.None)
                {
                    CursorHelper.StopBusy();
                }
                else
                {
                    CursorHelper.StartBusy(false);
                }
            });
        }

        /// <summary>
        /// The HALs of the configuration's HostList (payload's DataContext: Configuration_VM); the
        /// one chosen is connected, and the window closes once it is.
        /// </summary>
        private Window connectWindow(MessagingPayload payload)
        {
            Configuration_VM configuration = (Configuration_VM)payload.DataContext;

            // The HALs come in on the discovery thread, which adds them under the list's lock.
            BindingOperations.EnableCollectionSynchronization(configuration.HostList, configuration.HostList);
            GridView columns = new GridView();
            columns.Columns.Add(new GridViewColumn { Header = "Name", DisplayMemberBinding = new Binding("Name") });
            columns.Columns.Add(new GridViewColumn { Header = "Address", DisplayMemberBinding = new Binding("PreferredAddress") });
            ListView hosts = new ListView { MinHeight = 150, MinWidth = 300, View = columns };
            hosts.SetBinding(ItemsControl.ItemsSourceProperty, "HostList");
            return pickerWindow("Connect to a HAL", hosts, "Connect", () =>
            {
                Host host = hosts.SelectedItem as Host;
                return host != null && configuration.Connect(host);
            });
        }

        private void hostConnectFailed(MessagingPayload payload)
        {
            Host host = (Host)payload.DataContext;
            string message = string.Format("{0} ({1}) did not answer: {2}", host.Name, host.GetTargetIPAddress(), ((Exception)payload.Parameter).Message);
            MessageBox.Show(_mainWindow, message, _mainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
