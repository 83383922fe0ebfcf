using System;
using System.ComponentModel;
using System.Net;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The configuration's HAL on the network: the HALs found, the configuration connected to one
    /// of them and disconnected again, by the user or when the HAL drops the connection. The
    /// framework's IsHostConnected and WebControlsPreferredHostAddress follow the connection.
    /// </summary>
    public partial class Configuration_VM
    {
        #region Fields
        private HostList _hostList;
        #endregion

        #region Properties
        /// <summary>
        /// The HALs found on the network by FindHosts; null until then.
        /// </summary>
        public HostList HostList
        {
            get { return _hostList; }
            private set
            {
                _hostList = value;
                RaisePropertyChanged("HostList");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Asks the HALs at discovery for their records; they come into HostList as they answer.
        /// The configuration's first search listens on listenAddress:listenPort (0: any free port).
        /// </summary>
        public void FindHosts(IPAddress listenAddress, int listenPort, IPEndPoint discovery)
        {
            if (_hostList == null)
            {
                HostList = new HostList(_configManager, listenAddress, listenPort, discovery);
            }
            _hostList.Discover();
        }

        /// <summary>
        /// Connects the configuration to the HAL, busy and with the load status of a connect. A
        /// HAL that doesn't answer is reported on the prompt token "HostConnectFailed" (the
        /// payload's DataContext the HAL, its Parameter the exception) and the designer stays
        /// offline. True once connected. A HAL connected before is disconnected first.
        /// </summary>
        public bool Connect(Host host)
        {
            Disconnect();
            Framework_VM main = VMLocator.MainStatic;
            Exception failure = null;
            main.BusyOperation = BUSY_OPERATION.Connect;
            LoadType = LOAD_TYPE.DEVICE_ADDED;
            LoadStatus = LOAD_STATUS.LOADING;
            try
            {
                _configManager.Connect(host);
                host.PropertyChanged += host_PropertyChanged;
                main.WebControlsPreferredHostAddress = host.PreferredAddress;
                main.IsHostConnected = true;
                LoadStatus = LOAD_STATUS.OPERATION_COMPLETE;
            }
            catch (Exception exception)
            {
                failure = exception;
            }
            finally
            {
                LoadStatus = LOAD_STATUS.NOT_LOADING;
                main.BusyOperation = BUSY_OPERATION.None;
            }
            if (failure != null)
            {
                main.PromptWinMessenger.Send(new MessagingPayload { DataContext = host, Parameter = failure }, "HostConnectFailed");
            }
            return failure == null;
        }

        /// <summary>
        /// Takes the configuration offline, busy and with the load status of a disconnect.
        /// </summary>
        public void Disconnect()
        {
            if (_configManager == null || _configManager.Host == null)
            {
                return;
            }
            Framework_VM main = VMLocator.MainStatic;
            main.BusyOperation = BUSY_OPERATION.Disconnect;
            LoadType = LOAD_TYPE.DISCONNECT;
            LoadStatus = LOAD_STATUS.LOADING;
            try
            {
                _configManager.Disconnect();
                LoadStatus = LOAD_STATUS.OPERATION_COMPLETE;
            }
            finally
            {
                LoadStatus = LOAD_STATUS.NOT_LOADING;
                main.BusyOperation = BUSY_OPERATION.None;
            }
        }

        /// <summary>
        /// The HAL goes offline (ConfigManager.Disconnect, also on the Model's error path when the
        /// HAL drops the connection): the framework's connection state is cleared. Its preferred
        /// address is followed while connected.
        /// </summary>
        private void host_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Host host = (Host)sender;
            if (e.PropertyName == "ConnectionStatus" && host.ConnectionStatus == ConnectionStatusID.NotInUse)
            {
                host.PropertyChanged -= host_PropertyChanged;
                VMLocator.MainStatic.IsHostConnected = false;
                VMLocator.MainStatic.WebControlsPreferredHostAddress = string.Empty;
            }
            else if (e.PropertyName == "PreferredAddress")
            {
                VMLocator.MainStatic.WebControlsPreferredHostAddress = host.PreferredAddress;
            }
        }

        /// <summary>
        /// On closing the configuration: offline, and the HALs found for it let go.
        /// </summary>
        private void closeHostList()
        {
            if (_configManager != null)
            {
                _configManager.Disconnect();
            }
            if (_hostList != null)
            {
                _hostList.Close();
                HostList = null;
            }
        }
        #endregion
    }
}
