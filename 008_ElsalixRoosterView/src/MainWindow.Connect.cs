using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Windows;

using Elsalix.ElsalixFrame.Network;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The HALs on the network, found with the designer's settings (App.config: where it
        /// listens, where it asks, the HALs' ports), listed by the connect window, which connects
        /// the one chosen.
        /// </summary>
        private void MenuItemConnect_Click(object sender, RoutedEventArgs e)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            RemoteAdapter.Port = int.Parse(settings["RemoteAdapterPort"]);
            FileTransfer.Port = int.Parse(settings["FileTransferPort"]);
            VMLocator.ConfigurationStatic.FindHosts(IPAddress.Parse(settings["HostListenAddress"]), int.Parse(settings["HostListenPort"]),
                new IPEndPoint(IPAddress.Parse(settings["HostDiscoveryAddress"]), int.Parse(settings["HostDiscoveryPort"])));
            sendProperty("Connect Window", VMLocator.ConfigurationStatic);
        }

        private void MenuItemDisconnect_Click(object sender, RoutedEventArgs e)
        {
            VMLocator.ConfigurationStatic.Disconnect();
        }
    }
}
