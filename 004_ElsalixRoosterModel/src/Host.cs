/*
 * Keeps a live model of one networked device and keeps it in step with that device over several
 * channels. Discovery records and asynchronous host-control messages come in through the receive
 * methods. These reconcile three ordered address lists in place (link-local first, then DHCP, then
 * static entries) and raise property-change notifications. User edits go the other way, through
 * the public setters and the Add, Delete and Move methods, which send set messages through the
 * ConfigManager's adapter or the host list's link client; Locate and Name change locally only when
 * the device's report comes back. Firmware update opens an exclusive RemoteAdapter, may convert
 * and re-upload the device's configuration, uploads the time-zone file, then installs packages,
 * publishing progress through three notifying properties, while the _halUpdate field lets
 * disconnect, cancelUpdate and adapter errors abort the running work.
 */
using Ionic.Zip;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;
using Elsalix.common.messages.hostcontrol;
using Elsalix.common.messages.ops;
using Elsalix.Firmware;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Elsalix.ElsalixFrame.Network;
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The base(true) argument, RaisePropertyChanged and the name-validation members overridden at
    /// the end of the class all come from ObservableRenamable.
    /// </summary>
    public class Host: ObservableRenamable
    {
        /// <summary>
        /// Component and class tags passed to the Logger.log calls and ElsalixException
        /// constructors throughout the class.
        /// </summary>
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Host";

        /// <summary>
        /// The same relative name is both sent to the host in the Config upload request and used as
        /// the remote path FTP.getFile pulls from, so the two uses must stay in agreement.
        /// </summary>
        private const string SFTP_GET_TARGET_FILE = "hal_from.hal";    // where on HAL the configuration file will come from
        private const string SFTP_UPDATE_TARGET_FILE = "/shadow/config.hal"; // where on HAL the configuration file will be put
        private const string SFTP_LOCALTIME_TARGET_FILE = "/shadow/localtime"; // where on HAL the localtime file will be put

        public delegate void HostIPErrorHandler(HostIPError error, string address);
        public event HostIPErrorHandler OnHostIPError;

        /// <summary>
        /// _configMgr supplies the message adapter, the application and config versions and the
        /// notes helpers; _hostList holds the sibling hosts and the link client used for locate and
        /// display-name requests.
        /// </summary>
        ConfigManager _configMgr = null;
        HostList _hostList = null;

        /// <summary>
        /// Changed only by receiveDisplayName; the Name setter just sends a request, so a new name
        /// appears here once the device reports it.
        /// </summary>
        string _name = "";
        int _model = 0;
        string _mac = "";
        string _serialNumber = "";
        ElsalixVersion _version = null;
        /// <summary>
        /// Follows the device the same way: the Locate setter only sends a request, and only
        /// receiveLocate and disconnect write this field.
        /// </summary>
        bool _locate = false;
        
        /// <summary>
        /// _preferredAddress always holds a value accepted by the PreferredAddress setter;
        /// _manualAddress, when non-empty, takes priority over the list in GetTargetIPAddress.
        /// </summary>
        string _preferredAddress = "";
        string _manualAddress = "";

        // NetIPAddressList       NetIPAddresses we prefer to address hosts with
        // NetAddressList         NetGatewayList gateway addresses
        // NetAddressList         NetDnsList   list of DNS addresses
        public NetIPAddressList NetIPAddressList { get; private set; }
        public NetAddressList NetGatewayList { get; private set; }
        public NetAddressList NetDNSList { get; private set; }

        /// <summary>
        /// Filled from a DHCP lease's domain and cleared when a DHCP status arrives without a
        /// lease; the public setter only stores it locally and sends nothing.
        /// </summary>
        string _searchDomain = "";

        // DHCP...
        bool _dhcpEnabled = false;
        /// <summary>
        /// Both DHCP fields are read-only to callers and change only inside receiveDHCPStatus.
        /// </summary>
        DHCPStatus _dhcpStatus = DHCPStatus.Unknown;
        DateTime _dhcpTimestamp = DateTime.MinValue;

        // Configuration Status...
        ConnectionStatusID _connectionStatusID = ConnectionStatusID.NotInUse;
        HardwareStatusID _hardwareStatus = HardwareStatusID.OK;
        /// <summary>
        /// _connStat is internal state kept apart from the public ConnectionStatus; it is written
        /// through connStatus with no change notification, e.g. set to disconnected in disconnect.
        /// </summary>
        ConnectionStatus _connStat = Elsalix.ElsalixFrame.Enums.ConnectionStatus.notready;

        /// <summary>
        /// Empty until InitializeDeviceSetup or the Notes setter supplies a name; readNotes returns
        /// at once while it is empty.
        /// </summary>
        string _notesFilename = "";
        string _notes = "";

        /// <summary>
        /// These three back the progress properties: the config and time-zone steps set them to
        /// fixed values, HalUpdate progress events overwrite them during the package install, and
        /// Reboot and updateHal reset them to 0 and empty strings when they finish.
        /// </summary>
        double _updateProgress = 0.0;
        string _updateAction = "";
        string _updatePackage = "";
        /// <summary>
        /// Non-null only while Reboot or updateHal is running; disconnect, cancelUpdate and
        /// ra_OnError abort through it and do nothing when it is null.
        /// </summary>
        HalUpdate _halUpdate = null;
        

        /// <summary>
        /// The clock on the device.
        /// </summary>
        public HostClock Clock { get; private set; }

        /// <summary>
        /// Represents used to up/download config files.
        /// </summary>
        public FileTransfer FTP { get; private set; }

        /// <summary>
        /// Built around this host; hostname values received from the device are forwarded to it by
        /// receiveHostname.
        /// </summary>
        public Hostname Hostname { get; private set; }

        internal ConnectionStatus connStatus
        {
            get
            {
                return _connStat;
            }

            set
            {
                _connStat = value;
            }
        }

        /// <summary>
        /// Set from ConfigManager.getNotesFromHAL during InitializeDeviceSetup and read by
        /// readNotes as a local file path.
        /// </summary>
        internal string NotesFilename
        {
            get { return _notesFilename; }
            set { _notesFilename = value; }
        }

        /// <summary>
        /// Construction order matters: the lists exist before the record is applied, the
        /// file-transfer address is resolved after it, and the change handler is attached only once
        /// the initial contents are in place.
        /// </summary>
        internal Host(ConfigManager configMgr, HostList hostList, HostRecord hostRecord) 
            :base(true)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "Constructor");
            _configMgr = configMgr;
            _hostList = hostList;

            Clock = new HostClock(_configMgr);

            Hostname = new Hostname(this);

            // Must exist before receiveHostRecord, which may insert the link-local entry at index
            // 0.
            NetIPAddressList = new NetIPAddressList();
            NetGatewayList = new NetAddressList();
            NetDNSList = new NetAddressList();

            receiveHostRecord(hostRecord);

            // Resolved after the record so a manual address from discovery wins over the
            // link-local one; FTP stays bound to this address for every later getConfig download.
            string ipAddress = GetTargetIPAddress();
            FTP = new FileTransfer(ipAddress, "elsalix", "PASSWORD_PLACEHOLDER");

            // Attached after the initial fill so the inserts done by receiveHostRecord do not
            // trigger a reset; the explicit resetPreferredAddress below sets the starting value
            // instead.
            NetIPAddressList.CollectionChanged += IPAddresses_CollectionChanged;

            resetPreferredAddress();
        }

        /// <summary>
        /// Runs on every add, remove, insert or move in NetIPAddressList. When the preferred
        /// address is no longer in the list, it falls back to the manual address or the first entry
        /// through resetPreferredAddress.
        /// </summary>
        private void IPAddresses_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!NetIPAddressList.IsAddressInList(_preferredAddress))
            {
                resetPreferredAddress();
            }
        }

        /// <summary>
        /// This function is called to clean up.  The Host no longer needs to subscribe to the NetIPAddressList since this Host is going away.
        /// </summary>
        internal void delete()
        {
            NetIPAddressList.CollectionChanged -= IPAddresses_CollectionChanged;
        }

        /// <summary>
        /// Local teardown on disconnection. The locate flag is cleared here because no report will
        /// arrive to clear it, the internal status becomes disconnected, and a running reboot or
        /// package update is aborted through _halUpdate.
        /// </summary>
        internal void disconnect()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                "Processing View Block Operation", "name = " + _name);
            _locate = false;
            RaisePropertyChanged("Locate", false);

            connStatus = Elsalix.ElsalixFrame.Enums.ConnectionStatus.disconnected;

            if (_halUpdate != null)
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "disconnect",
                    "Firmware Update", "disconnecting from HAL - calling _halUpdate.Abort()");
                _halUpdate.Abort();
            }
        }

        /// <summary>
        /// Echo path for Locate. The notification fires only on a real change, so a repeated report
        /// of the same state is ignored.
        /// </summary>
        internal void receiveLocate(bool locateOn)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "locateOn = " + locateOn.ToString());
            if (_locate != locateOn)
            {
                _locate = locateOn;
                RaisePropertyChanged("Locate", false);
            }
        }

        /// <summary>
        /// Model, MAC and Version are always taken from the record; display name, hostname, manual
        /// address and link-local address are applied only when their Specified flag is set, so a
        /// missing field keeps the current value. A new ElsalixVersion is built on every call, so
        /// whether the Version setter sees a change depends on ElsalixVersion's equality operator.
        /// </summary>
        internal void receiveHostRecord(HostRecord hostRecord)
        {
            Model = hostRecord.hostModel;
            MAC = hostRecord.mac;
            Version = new ElsalixVersion((int)hostRecord.version.major, (int)hostRecord.version.minor, (int)hostRecord.version.revision, (int)hostRecord.version.build);
            
            if (hostRecord.displayNameSpecified == true)
                receiveDisplayName(hostRecord.displayName);

            if(hostRecord.hostNameSpecified == true)
                receiveHostname(hostRecord.hostName);

            if (hostRecord.manualAddressSpecified == true)
                receiveManualAddress(hostRecord.manualAddress);

            // The link-local entry lives at index 0. An existing one has its address edited in
            // place; otherwise a new /16 entry is inserted in front, shifting the DHCP and static
            // entries down by one.
            if (hostRecord.llAddressSpecified == true)
            {
                if (NetIPAddressList.Count > 0 && NetIPAddressList[0].Source == NetAddress_Source.LinkLocal)
                {
                    if (NetIPAddressList[0].Address.CompareTo(hostRecord.llAddress) != 0)
                    {
                        NetIPAddressList[0].Address = hostRecord.llAddress;
                    }
                }
                else
                {
                    NetIPAddressList.Insert(0, new NetIPAddress(hostRecord.llAddress, NetAddress_Source.LinkLocal, 16));
                }
            }
        }
       
        /// <summary>
        /// Dispatches by message type, and types not listed are ignored. DeviceSetup and TimeStatus
        /// are skipped when their payload is null, while the DHCP status is passed on as is and
        /// receiveDHCPStatus ignores a null one.
        /// </summary>
        internal void receiveAsyncHostControlMessage(HostControlMessage hm)
        {
            switch (hm.messageType)
            {
                case HostControlMessage.MessageType.DeviceSetup:
                    if(hm.deviceSetup != null)
                        receiveDeviceSetupMessage(hm.deviceSetup);
                    break;

                case HostControlMessage.MessageType.DHCPStatus:
                    receiveDHCPStatus(hm.dhcpStatus);
                    break;

                case HostControlMessage.MessageType.TimeStatus:
                    if (hm.timeStatus != null)
                    {
                        // The clock state is always applied; the time and its timestamp only when
                        // their Specified flags are set.
                        Clock.receiveClockStatus(hm.timeStatus.state);
                        if (hm.timeStatus.timeSpecified == true)
                            Clock.receiveHostTime(hm.timeStatus.time);
                        if (hm.timeStatus.timeStampSpecified == true)
                            Clock.receiveClockStatusTimestamp(hm.timeStatus.timeStamp);
                    }
                    break;
                    
                case HostControlMessage.MessageType.ClockTime:
                    if(hm.timeSpecified == true)
                        Clock.receiveHostTime(hm.time);
                    break;
            }
        }

        /// <summary>
        /// Sends the new hostname.
        /// </summary>
        /// <param name="hostname"></param>
        internal bool sendHostname(string hostname)
        {
            // Builds a DeviceSetup set message carrying only the hostname, leaving the other
            // DeviceSetup parts unset. It returns true as soon as SendMessage returns and does not
            // touch the local Hostname, which changes only through receiveHostname.
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "hostname = " + hostname);

            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DeviceSetup;
            env.hostControlMessage.deviceSetup = new DeviceSetup();

            env.hostControlMessage.deviceSetup.hostNames = new HostNames();
            env.hostControlMessage.deviceSetup.hostNames.hostName = hostname;

            _configMgr.adapter.SendMessage(env);

            return true;
        }

        /// <summary>
        /// Aborts a running reboot or update if there is one. An exception from Abort is logged and
        /// swallowed, so callers such as ra_OnError and disconnect-time code keep running.
        /// </summary>
        internal void cancelUpdate()
        {
            if (_halUpdate != null)
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "cancelUpdate", "Firmware Update", 
                    "cancel firmware update - calling _halUpdate.Abort()");
                try
                {
                    _halUpdate.Abort();
                }
                catch (Exception ex)
                {
                    Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "cancelUpdate", "Firmware Update", 
                        "Exception: " + ex.Message + "\n" + ex.StackTrace);
                }
            }
            else
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "cancelUpdate", "Firmware Update", 
                    "_halUpdate == null");

        }
        #region
        /// <summary>
        /// Retrieve the configuration from the host and save it to the file specified by filename.
        /// </summary>
        /// <param name="ra"></param>
        /// <param name="filename"></param>
        internal void getConfig(RemoteAdapter ra, string filename)
        {
            // The caller owns ra and must have connected it; this method neither connects nor
            // disconnects it. GetConfig is the wrapper that handles that.
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            // send the message to the host that will create a backup of the database and put it in a temp location.
            // when the file is created, the host will send a message indicating it is ready.
            // then we can pull the file via FTP.

            // create message to have config file created for download..
            OpsMessage om = new OpsMessage();
            om.messageType = OpsMessage.MessageType.Config;
            om.refId = ra.GetNextRefId();

            om.config = new Elsalix.common.messages.ops.Configuration();
            om.config.action = Elsalix.common.messages.ops.Configuration.Action.upload;
            om.config.filename = SFTP_GET_TARGET_FILE;

            // send it..
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.OpsMessage;
            env.opsMessages.Add(om);

            Envelope env2 = null;

            // If the HAL version is greater than Advance 3.2 the HAL supports the ConfigStatus
            // message type.  This newer message type allows the driver to wait until the
            // the file is available before returning from the Synchronous message.
            if (this.Version > new ElsalixVersion(4, 0, 0, 372))
            {
                env2 = ra.SendConfigStatusSynchMsg(_configMgr, env);
            }
            else
            {
                // this is for backward compatibility with HALs prior to Advance 3.2
                env2 = ra.SendSynchMsg(env, false, 60000);
            }
            // Either send path must return an envelope, since it is read here without a null
            // check. A null exceptionMessage means success, and the file is pulled through FTP,
            // which is bound to the address resolved in the constructor rather than to ra;
            // otherwise the host's message becomes the thrown exception's text.
            if (env2.exceptionMessage == null)
                FTP.getFile(SFTP_GET_TARGET_FILE, filename);
            else
                throw new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    env2.exceptionMessage.exception.message);
        }

        #endregion

        #region ConfigProperties

        /// <summary>
        /// The setter sends a request and stores nothing, so reading Locate still gives the old
        /// value until receiveLocate applies the device's report.
        /// </summary>
        public bool Locate
        {
            get
            {
                return _locate;
            }

            set
            {
                if (_locate != value)
                    sendLocate(value);
            }
        }

        /// <summary>
        /// Cast to DeviceModel by Update and updateHal to check support and choose the firmware
        /// package.
        /// </summary>
        public int Model
        {
            get
            {
                return _model;
            }

            set
            {
                if (_model != value)
                {
                    _model = value;
                    RaisePropertyChanged("Model", false);
                }
            }
        }

        public string MAC
        {
            get
            {
                return _mac;
            }

            set
            {
                if (_mac != value)
                {
                    _mac = value;
                    RaisePropertyChanged("MAC", false);
                }
            }
        }

        public ElsalixVersion Version
        {
            get
            {
                return _version;
            }

            set
            {
                if (_version != value)
                {
                    _version = value;
                    RaisePropertyChanged("Version", false);
                }
            }
        }

        /// <summary>
        /// Stores and notifies locally only; no message goes to the device, and the next DHCP
        /// status can overwrite or clear the value.
        /// </summary>
        public string SearchDomain
        {
            get
            {
                return _searchDomain;
            }
            set
            {
                if (_searchDomain != value)
                {
                    _searchDomain = value;
                    RaisePropertyChanged("SearchDomain", false);
                }
            }
        }

        /// <summary>
        /// Accepts only an address present in NetIPAddressList and otherwise keeps the previous
        /// value. The notification is raised in both cases, so a bound view re-reads and shows the
        /// kept value. For example, setting an address that is not in the list leaves
        /// _preferredAddress unchanged but still notifies.
        /// </summary>
        public string PreferredAddress
        {
            get
            {
                return _preferredAddress;
            }

            set
            {
                if (NetIPAddressList.IsAddressInList(value))
                {
                    _preferredAddress = value;
                }
                RaisePropertyChanged("PreferredAddress", false);
            }
        }

        /// <summary>
        /// The request is sent first, and the value is stored only when sendDHCPEnabled returns
        /// true, which it does whenever SendMessage returns normally; receiveDHCPEnabled later
        /// applies the device's own report.
        /// </summary>
        public bool DHCPEnabled
        {
            get
            {
                return _dhcpEnabled;
            }

            set
            {
                if (_dhcpEnabled != value)
                {
                    if (sendDHCPEnabled(value) == true)
                    {
                        _dhcpEnabled = value;
                        RaisePropertyChanged("DHCPEnabled", false);
                    }
                }
            }
        }

        public DHCPStatus DHCPStatus
        {
            get
            {
                return _dhcpStatus;
            }
        }

        public DateTime DHCPTimestamp
        {
            get
            {
                return _dhcpTimestamp;
            }
        }

        /// <summary>
        /// Notifies on every set, even when the value is unchanged, unlike the Model or MAC
        /// setters.
        /// </summary>
        public ConnectionStatusID ConnectionStatus
        {
            get
            {
                return _connectionStatusID;
            }

            set
            {
                _connectionStatusID = value;
                RaisePropertyChanged("ConnectionStatus", false);
            }
        }

        /// <summary>
        /// HostFailure makes openExclusiveConnection skip the exclusive session, and
        /// ConfigDBFailedToLoad makes Update skip the configuration conversion.
        /// </summary>
        public HardwareStatusID HardwareStatus
        {
            get
            {
                return _hardwareStatus;
            }

            set
            {
                _hardwareStatus = value;
                RaisePropertyChanged("HardwareStatus", false);
            }
        }

        /// <summary>
        /// Each set stores the text, notifies, and pushes the whole text to the device through
        /// ConfigManager, so typing into a bound field sends on every change.
        /// </summary>
        public string Notes
        {
            get
            {
                return _notes;
            }

            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", value);
                _notes = value;
                RaisePropertyChanged("Notes", false);

                // The first set with no filename yet generates one, and later sets reuse it.
                if (_notesFilename == "")
                {
                    _notesFilename = _configMgr.GenHALNotesFilename();
                }

                
                _configMgr.SendNotesToHAL(_notesFilename, _notes);
            }
        }

        /// <summary>
        /// Progress scale during Update: 1 to 3 for the configuration step and 4 to 5 for the time
        /// zone, after which HalUpdate's own values take over.
        /// </summary>
        public double UpdateProgress
        {
            get
            {
                return _updateProgress;
            }

            private set
            {
                _updateProgress = value;
                RaisePropertyChanged("UpdateProgress", false);
            }
        }

        public string UpdateAction
        {
            get
            {
                return _updateAction;
            }

            private set
            {
                _updateAction = value;
                RaisePropertyChanged("UpdateAction", false);
            }
        }

        public string UpdatePackage
        {
            get
            {
                return _updatePackage;
            }

            private set
            {
                _updatePackage = value;
                RaisePropertyChanged("UpdatePackage", false);
            }
        }
 
        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }

            internal set
            {
                _serialNumber = value;
                RaisePropertyChanged("SerialNumber", false);
            }
        }

        /// <summary>
        /// Precedence: a non-empty manual address, else the first list entry, else the empty
        /// string. Example: no manual address and the list [link-local L, DHCP D] gives L.
        /// </summary>
        public string GetTargetIPAddress()
        {
            string targetIPAddress = "";

            // Was the manual address the discovery service told us about?
            if (!string.IsNullOrEmpty(_manualAddress))
                targetIPAddress = _manualAddress;
            else if (this.NetIPAddressList.Count > 0)
                targetIPAddress = NetIPAddressList[0].Address;

            return targetIPAddress;
        }

        /// <summary>
        /// Only sends the request; any new lease data reaches this model through receiveDHCPStatus.
        /// </summary>
        public void RenewDHCPLease()
        {
            sendDHCPRenew();
        }

        #endregion ConfigProperties

        #region IPAddress


        /// <summary>
        /// The new static entry is appended at the end, after the link-local and DHCP entries, and
        /// then the complete static set is sent, not just the new address.
        /// </summary>
        public void AddIPAddress(string ipAddress, string subnet)
        {
            NetIPAddressList.Add(new NetIPAddress(ipAddress, NetAddress_Source.Static, subnet));
            sendStaticIPAddresses();
        }

        /// <summary>
        /// Removal matches this NetIPAddress instance. If it was the preferred address, the
        /// collection handler resets PreferredAddress before the static set is sent.
        /// </summary>
        public void DeleteIPAddress(NetIPAddress ipAddress)
        {

            NetIPAddressList.Remove(ipAddress);
            sendStaticIPAddresses();
        }
        #endregion IpAddress

        #region Gateways

        /// <summary>
        /// Every gateway edit resends the whole static gateway list in its current order.
        /// </summary>
        public void AddGateway(string address)
        {
            NetGatewayList.Add(new NetAddress(address, NetAddress_Source.Static));
            sendStaticGatewayAddresses();
        }

        public void DeleteGateway(NetAddress netAddress)
        {
            NetGatewayList.Remove(netAddress);
            sendStaticGatewayAddresses();
        }

        /// <summary>
        /// List order is the priority sent to the device, and the index counts the DHCP gateways at
        /// the front as well. Example: moving index 2 up swaps it with index 1; callers must pass
        /// an index whose neighbour exists.
        /// </summary>
        public void MoveGatewayPriorityUp(int oldGatewayIndex)
        {
            NetGatewayList.Move(oldGatewayIndex, (oldGatewayIndex - 1));
            sendStaticGatewayAddresses();
        }

        public void MoveGatewayPriorityDown(int oldGatewayIndex)
        {
            NetGatewayList.Move(oldGatewayIndex, (oldGatewayIndex + 1));
            sendStaticGatewayAddresses();
        }
        #endregion Gateways

        #region DNS

        /// <summary>
        /// Same pattern as the gateways: append locally, then resend every static DNS entry in list
        /// order.
        /// </summary>
        public void AddDNS(string address)
        {
            NetDNSList.Add(new NetAddress(address, NetAddress_Source.Static));
            sendStaticDNSAddresses();
        }

        public void DeleteDNS(NetAddress netAddress)
        {
            NetDNSList.Remove(netAddress);
            sendStaticDNSAddresses();
        }

        /// <summary>
        /// Despite the parameter name, this is an index into NetDNSList, and it must have a
        /// neighbour in the chosen direction.
        /// </summary>
        public void MoveDNSPriorityUp(int oldGatewayIndex)
        {
            NetDNSList.Move(oldGatewayIndex, (oldGatewayIndex - 1));
            sendStaticDNSAddresses();
        }

        public void MoveDNSPriorityDown(int oldGatewayIndex)
        {
            NetDNSList.Move(oldGatewayIndex, (oldGatewayIndex + 1));
            sendStaticDNSAddresses();
        }
        #endregion DNS

        /// <summary>
        /// Full firmware update for this host: check support, open the exclusive session, mark
        /// UpdatingFirmware, convert the configuration unless that step is skipped, upload the time
        /// zone, then install packages. An exception from any step propagates to the caller.
        /// </summary>
        public DeviceReturn Update()
        {
            // was the _manualAddress the thing that put us here?
            // Address will in the error messages, and what we use to establish sessions.
            string address = GetTargetIPAddress();
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "Firmware Update", "Firmware update started [1]: " + address);
            // An unsupported model returns its DeviceReturn before any connection is opened or
            // status changed.
            DeviceReturn dr = _configMgr.unsupportedHostDR((DeviceModel)Model);
            
            if (dr != DeviceReturn.OK)
                return dr;

            // Captured before the status change so updateHalConfig can put it back when its step
            // fails.
            ConnectionStatusID originalStatus = ConnectionStatus;
            // Returns null for a host in HostFailure; the remaining steps then run without an
            // exclusive session.
            RemoteAdapter ra = openExclusiveConnection(address);
            ConnectionStatus = ConnectionStatusID.UpdatingFirmware;

            // Default to upgrading the HAL config file unless the host's version is greater 
            // than the application version or the host is one of the unsupported older versions.
            bool upgradeHALConfig = Version > _configMgr.ApplicationVersion;
            bool invalidConfigDB = HardwareStatus == HardwareStatusID.ConfigDBFailedToLoad;
            bool higherBuild = (Version.Major == _configMgr.ApplicationVersion.Major &&
                Version.Minor == _configMgr.ApplicationVersion.Minor &&
                Version.Revision == _configMgr.ApplicationVersion.Revision &&
                Version.Build != _configMgr.ApplicationVersion.Build);

            // Conversion is skipped when the host's version is above the application version, when
            // the host reported ConfigDBFailedToLoad, or when major, minor and revision match but
            // the build differs. Example: a host equal to the application in all four parts gives
            // false, false, false, so updateHalConfig runs; a host differing only in build skips
            // it.
            if (!(upgradeHALConfig || invalidConfigDB || higherBuild))
                updateHalConfig(ra, originalStatus, address);

            // The time-zone step runs even when the configuration step was skipped. updateHal
            // always disconnects ra in its finally block.
            updateHalTimezone(ra, address);
            updateHal(ra, address);

            // updateHal has already removed this handler; removing a handler that is not attached
            // is a no-op for a C# event.
            if (ra != null)
                ra.OnError -= ra_OnError;

            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "Firmware Update", "Firmware update finished:" + address);

            return DeviceReturn.OK;
        }

        /// <summary>
        /// Sets _halUpdate for the duration so that disconnect or cancelUpdate can abort the
        /// reboot. ConnectionStatus stays Rebooting whether the reboot succeeds or fails.
        /// </summary>
        public void Reboot()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");
            
            ConnectionStatus = ConnectionStatusID.Rebooting;
            
            // Uses a fresh HalUpdate each time, and it is dropped in the finally block below.
            _halUpdate = new HalUpdate();

            ElsalixException exception = null;

            try
            {
                string address = GetTargetIPAddress();
                _halUpdate.Reboot(address);
            }
            catch (HalUpdateException ex)
            {
                exception = new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                            ex, ElsalixException.Cause.RebootFailure);
            }
            catch (Exception ex)
            {
                exception = new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                            ex, ElsalixException.Cause.RebootFailure);
            }
            finally
            {
                _halUpdate = null;

                UpdateProgress = 0.0f;
                UpdateAction = "";
                UpdatePackage = "";
            }

            // The wrapped exception is held until the finally block has cleared _halUpdate and the
            // progress fields, then thrown; both catch branches give it the RebootFailure cause.
            if(exception != null)
                throw exception;
        }

        /// <summary>
        /// This function is called after the Host object is created in order to perform the initial reading of the
        /// device's configuration.
        /// </summary>
        public void InitializeDeviceSetup()
        {
            // These three are one-way get requests. Replies of these types are handled in
            // receiveAsyncHostControlMessage, so the properties can still hold their defaults when
            // this method returns.
            readDeviceSetup();
            readDHCPStatus();
            readTimeStatus();

            // Load the notes from the HAL.
            NotesFilename = _configMgr.getNotesFromHAL();
            // Reads NotesFilename as a local path; an empty name leaves Notes empty.
            readNotes();

            // Comes last so it runs after the setup, DHCP and time requests have been sent and the
            // notes loaded.
            getSerialNumber();
        }

        /// <summary>
        /// This function takes the
        /// caller provided filename - the path and filename to save the file a to on the 
        /// local machine for downloading the configuration from the device.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public void GetConfig(string filename)
        {
            // Opens its own RemoteAdapter to the current target address, so it needs no exclusive
            // session. The adapter is disconnected even when getConfig throws, and the exception
            // still reaches the caller.
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            RemoteAdapter ra = null;
            try
            {
                string address = GetTargetIPAddress();
                ra = new RemoteAdapter();
                ra.Connect(address);
                getConfig(ra, filename);
            }
            finally
            {
                if (ra != null)
                    ra.Disconnect();
            }
        }

        #region UpdateMethods

        #endregion UpdateMethods

        #region ReceiveMethods

        /// <summary>
        /// Associates a human-readable name with a physical host.
        /// </summary>
        /// <param name="name"></param>
        private void receiveDisplayName(string name)
        {
            // The only writer of _name; Name notifies only on a real change.
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "name = " + name);
            if (_name != name)
            {
                _name = name;
                RaisePropertyChanged("Name", false);
            }
        }

        /// <summary>
        /// Associates a human-readable name with a physical host.
        /// </summary>
        /// <param name="name"></param>
        private void receiveHostname(string name)
        {
            // The Hostname object owns the hostname value and decides whether it changed.
            Hostname.receiveHostname(name);
        }

        private void receiveManualAddress(string manualAddress)
        {
            // Stored without notification; it takes effect the next time GetTargetIPAddress runs,
            // e.g. at the next preferred-address reset.
            _manualAddress = manualAddress;
        }

        /// <summary>
        /// current device setup
        /// </summary>
        /// <param name="dsm"></param>
        private void receiveDeviceSetupMessage(DeviceSetup dsm)
        {
            // Each part is applied only when present, so a partial DeviceSetup updates only the
            // parts it carries.
            if (dsm.hostNames != null)
            {
                if (dsm.hostNames.displayNameSpecified == true)
                    receiveDisplayName(dsm.hostNames.displayName);
                
                if (dsm.hostNames.hostNameSpecified == true)
                    receiveHostname(dsm.hostNames.hostName);
            }

            // have to treat in sequence as an UI update (cleanup) may happen based on the previous state.
            if (dsm.dhcpEnabledSpecified == true)
                receiveDHCPEnabled(dsm.dhcpEnabled);

            // Link-local is applied before the static addresses because receiveStaticIPAddresses
            // finds where the static block starts by counting the non-static entries already in
            // the list.
            if (dsm.linkLocalIP != null)
                receiveLinkLocalIPAddress(dsm.linkLocalIP.ip);

            if (dsm.staticIPs != null)
                receiveStaticIPAddresses(dsm.staticIPs.ips);

            if (dsm.staticGateways != null)
                receiveStaticGatewayAddresses(dsm.staticGateways.ips);

            if (dsm.staticDNSs != null)
                receiveStaticDNSAddresses(dsm.staticDNSs.ips);

            if (dsm.timeConfig != null)
            {
                if (dsm.timeConfig.modeSpecified == true)
                    Clock.receiveClockSyncMode(dsm.timeConfig.mode);

                if (dsm.timeConfig.ntpServerSpecified == true)
                    Clock.receiveNTPServer(dsm.timeConfig.ntpServer);

                if (dsm.timeConfig.zone != null)
                    Clock.receiveHostTimeZone(dsm.timeConfig.zone.timeZone);
            }
        }

        /// <summary>
        /// Applies the device's reported DHCP state without sending anything back, unlike the
        /// DHCPEnabled setter.
        /// </summary>
        private void receiveDHCPEnabled(bool enabled)
        {
            if (_dhcpEnabled != enabled)
            {
                _dhcpEnabled = enabled;
                RaisePropertyChanged("DHCPEnabled", false);
            }
        }

        /// <summary>
        /// Reconciles DHCP state, timestamp, search domain and the DHCP-sourced entries of all
        /// three address lists from one status message; a null message changes nothing.
        /// </summary>
        private void receiveDHCPStatus(common.messages.hostcontrol.DHCPStatus dhcpStatus)
        {
            if (dhcpStatus != null)
            {
                // Cast straight from the message enum, so both enums must share numeric values.
                var state = (DHCPStatus)dhcpStatus.state;
                if (_dhcpStatus != state)
                {
                    _dhcpStatus = state;
                    RaisePropertyChanged("DHCPStatus", false);
                }

                if (dhcpStatus.timeStampSpecified == true)
                {
                    // Event.getDateTime converts the message timestamp, and the notification fires
                    // only when the converted time differs.
                    DateTime timestamp = Event.getDateTime(dhcpStatus.timeStamp);
                    if (_dhcpTimestamp != timestamp)
                    {
                        _dhcpTimestamp = timestamp;
                        RaisePropertyChanged("DHCPTimestamp", false);
                    }
                }

                // if there's a DHCP lease, then update the DHCP-assigned values.
                if (dhcpStatus.lease != null)
                {
                    // The domain is taken only when the lease specifies one; a lease without a
                    // domain keeps the previous search domain.
                    if (dhcpStatus.lease.domainSpecified == true && _searchDomain != dhcpStatus.lease.domain)
                    {
                        _searchDomain = dhcpStatus.lease.domain;
                        RaisePropertyChanged("SearchDomain", false);
                    }

                    // Each call reconciles only the DHCP-sourced entries of its list; link-local
                    // and static entries are not touched.
                    receiveDHCPIPAddress(dhcpStatus.lease.address);
                    receiveDHCPGatewayAddresses(dhcpStatus.lease.gateways);
                    receivceDHCPDNSAddresses(dhcpStatus.lease.dnss);
                }
                else
                {
                    // clob the values that are typically obtained over the DHCP lease.
                    //clob the domain first.
                    if (_searchDomain.Length > 0)
                    {
                        _searchDomain = "";
                        RaisePropertyChanged("SearchDomain", false);
                    }

                    // Null removes every DHCP-sourced entry from each list while keeping
                    // link-local and static entries.
                    receiveDHCPIPAddress(null);
                    receiveDHCPGatewayAddresses(null);
                    receivceDHCPDNSAddresses(null);
                }
            }
        }

        /// <summary>
        /// Keeps at most one link-local entry, at index 0. With null, every link-local entry
        /// anywhere in the list is removed. Otherwise index 0 is edited in place if it is already
        /// link-local, or a new entry is inserted there with the given mask or /16, and the sweep
        /// from index 1 removes any other link-local entries. Editing in place keeps the same
        /// object, so no remove or insert happens for an unchanged slot.
        /// </summary>
        private void receiveLinkLocalIPAddress(common.messages.hostcontrol.IPAddress linkLocalIPAddress)
        {
            int index = 0;
            if (linkLocalIPAddress == null)
            {
                while (NetIPAddressList.Count() > index)
                {
                    if(NetIPAddressList[index].Source == NetAddress_Source.LinkLocal)
                    {
                        NetIPAddressList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                // index is still 0 here, so the first test is only a non-empty check.
                if (index < NetIPAddressList.Count() && NetIPAddressList[0].Source == NetAddress_Source.LinkLocal)
                {
                    if (NetIPAddressList[0].Address != linkLocalIPAddress.ip)
                    {
                        NetIPAddressList[0].Address = linkLocalIPAddress.ip;
                    }

                    if (linkLocalIPAddress.subnetMaskSpecified == true)
                    {
                        if (NetIPAddressList[0].SubnetCIDR != linkLocalIPAddress.subnetMask)
                        {
                            NetIPAddressList[0].SubnetCIDR = linkLocalIPAddress.subnetMask;
                        }
                    }
                    else
                    {
                        if (NetIPAddressList[0].SubnetCIDR != 16)
                        {
                            NetIPAddressList[0].SubnetCIDR = 16;
                        }
                    }
                }
                else
                {
                    NetIPAddressList.Insert(0, new NetIPAddress(linkLocalIPAddress.ip, NetAddress_Source.LinkLocal, linkLocalIPAddress.subnetMaskSpecified == true ? linkLocalIPAddress.subnetMask : (uint)16));
                }
                index++;

                while (NetIPAddressList.Count() > index)
                {
                    if (NetIPAddressList[index].Source == NetAddress_Source.LinkLocal)
                    {
                        NetIPAddressList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one DHCP entry, right after the link-local entry if there is one. Example:
        /// for [link-local, static S] and a DHCP address A without a mask, index becomes 1, slot 1
        /// is static, so A is inserted there as /24, giving [link-local, A, S]; index then becomes
        /// 2 and the sweep removes any later DHCP entry.
        /// </summary>
        private void receiveDHCPIPAddress(common.messages.hostcontrol.IPAddress dhcpIP)
        {
            int index = 0;
            
            if (NetIPAddressList.Count > 0 && NetIPAddressList[0].Source == NetAddress_Source.LinkLocal)
                index++;
           
            // With null, every DHCP entry from the start index on is removed, stepping over static
            // entries.
            if (dhcpIP == null)
            {
                while (NetIPAddressList.Count() > index)
                {
                    if (NetIPAddressList[index].Source == NetAddress_Source.DHCP)
                    {
                        NetIPAddressList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                if (index < NetIPAddressList.Count() && NetIPAddressList[index].Source == NetAddress_Source.DHCP)
                {
                    if (NetIPAddressList[index].Address != dhcpIP.ip)
                    {
                        NetIPAddressList[index].Address = dhcpIP.ip;
                    }

                    if (dhcpIP.subnetMaskSpecified == true)
                    {
                        if (NetIPAddressList[index].SubnetCIDR != dhcpIP.subnetMask)
                        {
                            NetIPAddressList[index].SubnetCIDR = dhcpIP.subnetMask;
                        }
                    }
                    else
                    {
                        if (NetIPAddressList[index].SubnetCIDR != 24)
                        {
                            NetIPAddressList[index].SubnetCIDR = 24;
                        }
                    }
                }
                else
                {
                    NetIPAddressList.Insert(index, new NetIPAddress(dhcpIP.ip, NetAddress_Source.DHCP, dhcpIP.subnetMaskSpecified == true ? dhcpIP.subnetMask : (uint)24));
                }
                index++;

                while (NetIPAddressList.Count() > index)
                {
                    if (NetIPAddressList[index].Source == NetAddress_Source.DHCP)
                    {
                        NetIPAddressList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the static block, whose start is taken to be the count of non-static entries in
        /// the list. Incoming addresses overwrite static slots in order, new ones are inserted, and
        /// leftover static entries are swept out; a missing mask defaults to /24. Example: [LL, D,
        /// S1, S2, S3] with incoming [X, Y] starts at index 2, X overwrites S1, Y overwrites S2,
        /// index reaches 4 and S3 is removed, giving [LL, D, X, Y].
        /// </summary>
        private void receiveStaticIPAddresses(List<common.messages.hostcontrol.IPAddress> staticIPs)
        {
            int index = 0;
            // remove any link local and dhcp addresses
            foreach (var ipAddress in NetIPAddressList)
            {
                if (ipAddress.Source != NetAddress_Source.Static)
                    index++;
            }

            if(staticIPs == null)
            {
                while (NetIPAddressList.Count() > index)
                {
                    if(NetIPAddressList[index].Source == NetAddress_Source.Static)
                    {
                        NetIPAddressList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                foreach (var ipAddress in staticIPs)
                {
                    if (index < NetIPAddressList.Count() && NetIPAddressList[index].Source == NetAddress_Source.Static)
                    {
                        if (NetIPAddressList[index].Address != ipAddress.ip)
                        {
                            NetIPAddressList[index].Address = ipAddress.ip;
                        }

                        if (ipAddress.subnetMaskSpecified == true)
                        {
                            if (NetIPAddressList[index].SubnetCIDR != ipAddress.subnetMask)
                            {
                                NetIPAddressList[index].SubnetCIDR = ipAddress.subnetMask;
                            }
                        }
                        else
                        {
                            if (NetIPAddressList[index].SubnetCIDR != 24)
                            {
                                NetIPAddressList[index].SubnetCIDR = 24;
                            }
                        }
                    }
                    else
                    {
                        NetIPAddressList.Insert(index, new NetIPAddress(ipAddress.ip, NetAddress_Source.Static, ipAddress.subnetMaskSpecified == true ? ipAddress.subnetMask : (uint)24));
                    }
                    index++;
                }

                // This sweep removes the static entries beyond the incoming count; non-static
                // entries found here are skipped.
                while (NetIPAddressList.Count() > index)
                {
                    if (NetIPAddressList[index].Source == NetAddress_Source.Static)
                    {
                        NetIPAddressList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// DHCP gateways form the front block of NetGatewayList, so reconciliation starts at index
        /// 0. Each incoming gateway overwrites the DHCP entry at its slot or is inserted there, and
        /// DHCP entries left after the last one are removed; null removes every DHCP gateway.
        /// Example: [D1, S1] with incoming [G1, G2]: G1 overwrites D1, G2 is inserted at 1 ahead of
        /// S1, and the sweep from 2 finds no DHCP entry.
        /// </summary>
        private void receiveDHCPGatewayAddresses(List<string> dhcpGateways)
        {
            int index = 0;
           
            if (dhcpGateways == null)
            {
                while (NetGatewayList.Count() > index)
                {
                    if (NetGatewayList[index].Source == NetAddress_Source.DHCP)
                    {
                        NetGatewayList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                foreach (var gateway in dhcpGateways)
                {
                    if (index < NetGatewayList.Count() && NetGatewayList[index].Source == NetAddress_Source.DHCP)
                    {
                        if (NetGatewayList[index].Address != gateway)
                        {
                            NetGatewayList[index].Address = gateway;
                        }
                    }
                    else
                    {
                        NetGatewayList.Insert(index, new NetIPAddress(gateway, NetAddress_Source.DHCP));
                    }
                    index++;
                }

                while (NetGatewayList.Count() > index)
                {
                    if (NetGatewayList[index].Source == NetAddress_Source.DHCP)
                    {
                        NetGatewayList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation as the static IP addresses: the start index is the count of
        /// non-static gateways, slots are overwritten in order, new gateways are inserted, and
        /// extra static gateways are removed.
        /// </summary>
        private void receiveStaticGatewayAddresses(List<string> staticGateways)
        {
            int index = 0;
            // remove any dhcp addresses
            foreach (var gateway in NetGatewayList)
            {
                if (gateway.Source != NetAddress_Source.Static)
                    index++;
            }

            if (staticGateways == null)
            {
                while (NetGatewayList.Count() > index)
                {
                    if(NetGatewayList[index].Source == NetAddress_Source.Static)
                    {
                        NetGatewayList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                foreach (var gateway in staticGateways)
                {
                    if (index < NetGatewayList.Count() && NetGatewayList[index].Source == NetAddress_Source.Static)
                    {
                        if (NetGatewayList[index].Address != gateway)
                        {
                            NetGatewayList[index].Address = gateway;
                        }
                    }
                    else
                    {
                        NetGatewayList.Insert(index, new NetIPAddress(gateway, NetAddress_Source.Static));
                    }
                    index++;
                }

                while (NetGatewayList.Count() > index)
                {
                    if (NetGatewayList[index].Source == NetAddress_Source.Static)
                    {
                        NetGatewayList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation as the DHCP gateways, applied to NetDNSList starting at index 0.
        /// </summary>
        private void receivceDHCPDNSAddresses(List<string> dhcpDNSs)
        {
            int index = 0;

            if (dhcpDNSs == null)
            {
                while (NetDNSList.Count() > index)
                {
                    if (NetDNSList[index].Source == NetAddress_Source.DHCP)
                    {
                        NetDNSList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                foreach (var dns in dhcpDNSs)
                {
                    if (index < NetDNSList.Count() && NetDNSList[index].Source == NetAddress_Source.DHCP)
                    {
                        if (NetDNSList[index].Address != dns)
                        {
                            NetDNSList[index].Address = dns;
                        }
                    }
                    else
                    {
                        NetDNSList.Insert(index, new NetIPAddress(dns, NetAddress_Source.DHCP));
                    }
                    index++;
                }

                while (NetDNSList.Count() > index)
                {
                    if (NetDNSList[index].Source == NetAddress_Source.DHCP)
                    {
                        NetDNSList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation as the static gateways, applied to NetDNSList; the static block
        /// starts after the count of non-static entries.
        /// </summary>
        private void receiveStaticDNSAddresses(List<string> staticDNSs)
        {
            int index = 0;
            // remove any dhcp addresses
            foreach (var dns in NetDNSList)
            {
                if (dns.Source != NetAddress_Source.Static)
                    index++;
            }

            if (staticDNSs == null)
            {
                while (NetDNSList.Count() > index)
                {
                    if (NetDNSList[index].Source == NetAddress_Source.Static)
                    {
                        NetDNSList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            else
            {
                foreach (var dns in staticDNSs)
                {
                    if (index < NetDNSList.Count() && NetDNSList[index].Source == NetAddress_Source.Static)
                    {
                        if (NetDNSList[index].Address != dns)
                        {
                            NetDNSList[index].Address = dns;
                        }
                    }
                    else
                    {
                        NetDNSList.Insert(index, new NetIPAddress(dns, NetAddress_Source.Static));
                    }
                    index++;
                }

                while (NetDNSList.Count() > index)
                {
                    if (NetDNSList[index].Source == NetAddress_Source.Static)
                    {
                        NetDNSList.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }
        }

        #endregion ReceiveMethods

        #region SendMethods

        /// <summary>
        /// Locates the host.  A HAL will blink its locate LED.
        /// </summary>
        /// <param name="locate"></param>
        private void sendLocate(bool locate)
        {
            // if this HAL is turning the locate on, turn all units off first.
            if (locate == true)
            {
                // Other hosts are matched by MAC and told through the shared link client; their
                // own Locate fields change only when their reports arrive. A host with the same
                // MAC as this one is skipped.
                foreach (Host host in _hostList)
                {
                    if (host.MAC != _mac && host.Locate == true)
                    {
                        _hostList.elsalixLinkClient.SendLocate(host._mac, false);
                    }
                }
            }

            // Sent for both on and off; this host's _locate is not changed here.
            _hostList.elsalixLinkClient.SendLocate(this._mac, locate);
        }

        // Sends a display name to the HAL via the ElsalixLink channel
        private void sendDisplayName(string name)
        {
            // Any result other than NameValidation.Value throws a Warning exception before
            // anything is sent, so the Name setter passes the failure to its caller.
            if (NameIsValid(name) != NameValidation.Value)
                throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "sendDisplayName");

            _hostList.elsalixLinkClient.SendDisplayName(this._mac, name);
        }

        /// <summary>
        /// Returns true whenever SendMessage returns normally; the DHCPEnabled setter relies on
        /// that to store the value.
        /// </summary>
        private bool sendDHCPEnabled(bool enabled)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "enabled = " + enabled.ToString());

            //send a message to the Host that contains the DHCP boolean
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DeviceSetup;
            env.hostControlMessage.deviceSetup = new DeviceSetup();

            env.hostControlMessage.deviceSetup.dhcpEnabled = enabled;

            _configMgr.adapter.SendMessage(env);
            return true;
        }

        /// <summary>
        /// Collects the static entries in list order, each with its CIDR as subnetMask, and sends
        /// them as the complete static set, leaving out link-local and DHCP entries. An empty set
        /// is still sent, e.g. after the last static address is deleted.
        /// </summary>
        private bool sendStaticIPAddresses()
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            //send a message to the Host that contains the static ip addresses
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DeviceSetup;
            env.hostControlMessage.deviceSetup = new DeviceSetup();

            env.hostControlMessage.deviceSetup.staticIPs = new StaticIPs();

            foreach (var ipAddress in NetIPAddressList)
            {
                if(ipAddress.Source == NetAddress_Source.Static)
                {
                    var ip = new common.messages.hostcontrol.IPAddress();
                    ip.ip = ipAddress.Address;
                    ip.subnetMask = ipAddress.SubnetCIDR;
                    env.hostControlMessage.deviceSetup.staticIPs.ips.Add(ip);
                }
            }

            _configMgr.adapter.SendMessage(env);
            return true;
        }

        /// <summary>
        /// Sends only the static gateways, in list order, which carries the priority set by the
        /// Move methods.
        /// </summary>
        private bool sendStaticGatewayAddresses()
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            //send a message to the Host that contains the static gateway addresses
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DeviceSetup;
            env.hostControlMessage.deviceSetup = new DeviceSetup();

            env.hostControlMessage.deviceSetup.staticGateways = new StaticGateways();

            foreach (var gateway in NetGatewayList)
            {
                if (gateway.Source == NetAddress_Source.Static)
                {
                    env.hostControlMessage.deviceSetup.staticGateways.ips.Add(gateway.Address);
                }
            }

            _configMgr.adapter.SendMessage(env);
            return true;
        }

        /// <summary>
        /// Sends only the static DNS entries, in list order, as the complete set.
        /// </summary>
        private bool sendStaticDNSAddresses()
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            //send a message to the Host that contains the static DNS addresses
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DeviceSetup;
            env.hostControlMessage.deviceSetup = new DeviceSetup();

            env.hostControlMessage.deviceSetup.staticDNSs = new StaticDNSs();

            foreach (var dns in NetDNSList)
            {
                if (dns.Source == NetAddress_Source.Static)
                {
                    env.hostControlMessage.deviceSetup.staticDNSs.ips.Add(dns.Address);
                }
            }

            _configMgr.adapter.SendMessage(env);
            return true;
        }

        /// <summary>
        /// A DHCPRenew message carries no body beyond its type.
        /// </summary>
        private void sendDHCPRenew()
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            //send a message to the Host requesting a dhcp renew
            Envelope env = new Envelope();
            env.command = Envelope.Command.set;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.DHCPRenew;

            _configMgr.adapter.SendMessage(env);
        }

        /// <summary>
        /// Sends a get request for one message type and returns without waiting; nothing here
        /// handles a reply.
        /// </summary>
        private void readHostControlMessage(HostControlMessage.MessageType messageType)
        {
            //send a message to the host to retrieve the requested information
            Envelope env = new Envelope();
            env.command = Envelope.Command.get;
            env.messageType = Envelope.MessageType.HostControl;

            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = messageType;

            _configMgr.adapter.SendMessage(env);
        }

        private void readDeviceSetup()
        {
            readHostControlMessage(HostControlMessage.MessageType.DeviceSetup);
        }

        private void readDHCPStatus()
        {
            readHostControlMessage(HostControlMessage.MessageType.DHCPStatus);
        }

        private void readTimeStatus()
        {
            readHostControlMessage(HostControlMessage.MessageType.TimeStatus);
        }

        /// <summary>
        /// Rebuilds _notes from the local file, appending a newline after each line read, so a file
        /// with lines a and b gives a\nb\n even without a final newline. It writes the field
        /// directly, so nothing is sent back to the device. On a read error a warning is logged,
        /// lines already appended stay in _notes, and no notification is raised.
        /// </summary>
        private void readNotes()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "starting");
            _notes = "";

            if (_notesFilename == "")
                return;

            try
            {
                StreamReader readIt = new StreamReader(_notesFilename, false);
                string linein;
                while ((linein = readIt.ReadLine()) != null)
                {
                    _notes = _notes + linein + "\n";
                }

                readIt.Close();
                RaisePropertyChanged("Notes", false);
            }
            catch (Exception ex)
            {
                Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "", "Failed to read HAL notes: " + ex.Message);
            }
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "done");
        }

        /// <summary>
        /// Reads through ConfigManager.ConfiguredHost, not this host's own connection, and stores
        /// the integer value's string form; with no configured host the serial number becomes
        /// empty.
        /// </summary>
        private void getSerialNumber()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "starting");
            if (_configMgr.ConfiguredHost != null)
            {
                _configMgr.ConfiguredHost.ppSerialNumber.readValueFromOps();
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "done reading value");
                SerialNumber = _configMgr.ConfiguredHost.ppSerialNumber.IntegerValue.ToString();
            }
            else
                SerialNumber = "";
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "done");
        }

        #endregion SendMethods

        // ----------------------------------------------------------------------------
        #region validation methods


        public override NameValidation NameIsValid(string name)
        {
            // Checks run in order: length above 80 is too long, a trimmed length below 1 is too
            // short, then the character test. Examples: a name of only spaces gives NameTooShort,
            // and 81 spaces gives NameTooLong because length is checked before trimming.
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "name = " + name);
            if (name.Length > MaxNameLength)
                return NameValidation.NameTooLong;

            if (name.Trim().Length < MinNameLength)
                return NameValidation.NameTooShort;

            // A match means the name holds at least one character outside the allowed set.
            if (Regex.IsMatch(name, ValidNameChars))
                return NameValidation.InvalidCharacters;
            else
                return NameValidation.Value;


        }
        public override int MaxNameLength
        {
            get
            {
                return 80;
            }
        }

        public override int MinNameLength
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The characters not included in this pattern will cause a "InvalidCharacters" return. 
        /// </summary>
        /// <see cref="https://stackoverflow.com/questions/2998736/how-to-check-windows-file-names-for-invalid-chars/2999383#2999383"/>
        public override string ValidNameChars
        {
            get
            {
                // A negated character class: word characters, digits, whitespace and the listed
                // punctuation and symbols are allowed, and any other character makes the pattern
                // match.
                return "[^\\w\\d\\s@#$%^&*()\\-_+={}[\\]:;!?,./|'~<>`\"\\\\€‚ƒ„…†‡ˆ‰‹‘’“”•–—˜™›¡¢£¤¥¦§¨©ª«¬\u00AD®¯°±²³´µ¶·¸®¹º»¼½¾¿×÷]";
            }
        }

        /// <summary>
        /// The setter sends only when the value differs and validation passes; _name changes when
        /// the device's display name comes back through receiveDisplayName.
        /// </summary>
        public override string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                    sendDisplayName(value);
            }
        }
        #endregion validation methods

        /// <summary>
        /// Goes through the PreferredAddress setter, so a manual address that is not in
        /// NetIPAddressList is rejected and the old value remains; with an empty list and no manual
        /// address it passes the empty string.
        /// </summary>
        private void resetPreferredAddress()
        {
            PreferredAddress = GetTargetIPAddress();
        }

        /// <summary>
        /// Hooked only for the duration of updateHal, so during the package install these values
        /// replace the 1 to 5 markers set by the earlier steps.
        /// </summary>
        void _halUpdate_OnProgress(HalUpdate updater, double progress, string action, string package)
        {
            UpdateProgress = progress;
            UpdateAction = action;
            UpdatePackage = package;
        }

        /// <summary>
        /// This method will send an OpenExclusiveConnection message and wait for a response
        /// that will tell us that we have exclusive access to the Host.  If that succeeds,
        /// the passed RemoteAdapter is exclusive.
        /// </summary>
        private void sendOpenExclusiveMsg(RemoteAdapter ra)
        {
            // The caller must already have connected ra.
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "");

            Envelope envIn = new Envelope();
            envIn.command = Envelope.Command.set;
            envIn.messageType = Envelope.MessageType.HostControl;

            envIn.hostControlMessage = new HostControlMessage();
            envIn.hostControlMessage.messageType = HostControlMessage.MessageType.OpenExclusiveConnection;
            envIn.hostControlMessage.openExclusiveConnection = new OpenExclusiveConnection();

            Envelope envOut = ra.SendSynchMsg(envIn, false, 60000);
            
            // A reply of type Exception becomes an OpenExclusiveFailure; any other reply is taken
            // as success.
            if (envOut.messageType == Envelope.MessageType.Exception)
                throw new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                        ElsalixException.Cause.OpenExclusiveFailure);
        }

        /// <summary>
        /// Adapter errors during the exclusive session abort the running update through
        /// cancelUpdate, which does nothing when no update is running.
        /// </summary>
        void ra_OnError(ElsalixException exception)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "ra_OnError", "Firmware Update",
                "error raised, cancelling update");
            Logger.log(exception);
            cancelUpdate();
        }

        /// <summary>
        /// Unhooks and closes the exclusive connection, when one was opened (a host in
        /// HostFailure gets none).
        /// </summary>
        private void closeExclusiveConnection(RemoteAdapter ra)
        {
            // Unhooking first means later adapter errors no longer call cancelUpdate.
            if (ra != null)
            {
                ra.OnError -= ra_OnError;
                ra.Disconnect();
            }
        }

        /// <summary>
        /// ra_OnError is hooked before connecting, so errors during the connect or the exclusive
        /// request also cancel a running update. Any failure closes the partly opened adapter and
        /// rethrows as FirmwareUpdateFailure wrapping the original; a HostFailure host gets null
        /// and no exception.
        /// </summary>
        private RemoteAdapter openExclusiveConnection(string address)
        {
            RemoteAdapter ra = null;
            try
            {
                // With HostFailure the adapter stays null, and Update carries on without an
                // exclusive session.
                if (this.HardwareStatus != HardwareStatusID.HostFailure)
                {
                    ra = new RemoteAdapter();
                    ra.OnError += ra_OnError;
                    ra.Connect(address);
                    sendOpenExclusiveMsg(ra);
                }
            }
            catch (Exception ex)
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "Firmware Update", "Exception opening exclusive connection: " + address);
                closeExclusiveConnection(ra);
                throw new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                            ex, ElsalixException.Cause.FirmwareUpdateFailure);
            }
            return ra;
        }

        /// <summary>
        /// Writes the host's time-zone bytes to the localtime path over a new FileTransfer to the
        /// current target address, moving progress from 4 to 5. On failure it closes the exclusive
        /// connection and throws FirmwareUpdateFailure, so updateHal never runs.
        /// </summary>
        private void updateHalTimezone(RemoteAdapter ra, string address)
        {
            ElsalixException exception = null;

            // Nothing to upload when no zone is set or it is marked Unspecified; progress is left
            // as the configuration step set it.
            if (Clock.HostTimeZone == null || Clock.HostTimeZone.Unspecified == true)
                return;

            try
            {
                UpdatePackage = "Timezone";

                UpdateAction = "Uploading";
                UpdateProgress = 4.0;

                // Create byte[] for localtime file
                byte[] record = Clock.HostTimeZone.GetBytes();

                FileTransfer ftp = new FileTransfer(GetTargetIPAddress(), "root", "PASSWORD_PLACEHOLDER");
                ftp.putBytes(record, SFTP_LOCALTIME_TARGET_FILE);

                UpdateAction = "Done";
                UpdateProgress = 5.0;
            }
            catch (Exception ex)
            {
                exception = new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    ex, ElsalixException.Cause.FirmwareUpdateFailure);
            }

            if (exception != null)
            {
                closeExclusiveConnection(ra);

                throw exception;
            }
        }

        /// <summary>
        /// Runs download, conversion and upload of the host's configuration. GetConfig opens its
        /// own RemoteAdapter alongside the exclusive one. Any failure closes the exclusive
        /// connection, restores the status captured by Update and throws FirmwareUpdateFailure.
        /// </summary>
        private void updateHalConfig(RemoteAdapter ra, ConnectionStatusID originalStatus, string address)
        {
            ElsalixException exception = null;

            try
            {
                UpdatePackage = "Configuration File";

                //  1. Write the HAL database to a local file
                UpdateAction = "Downloading";

                // A fresh temporary file receives the downloaded configuration and is then
                // converted in place.
                string path = Path.GetTempFileName();
                GetConfig(path);

                //  2. Upgrade the database in place to the supported version
                UpdateAction = "Updating";
                UpdateProgress = 1.0;
                ElsalixVersion dbVersion = _configMgr.dbManager.ReadCfgVersion(path);
                // Only a file older than the supported config version is converted and uploaded
                // over the device's configuration; one already at that version or newer is left
                // alone, with progress staying at 1.
                if (_configMgr.SupportedConfigVersion > dbVersion)
                {
                    if (_configMgr.updateConfigFile(path, ConfigManager.UpdateOperation.Update))
                    {
                        //  3. Upload the upgraded file to the target router to overwrite its database
                        UpdateAction = "Uploading";
                        UpdateProgress = 2.0;

                        FileTransfer ftp = new FileTransfer(GetTargetIPAddress(), "root", "PASSWORD_PLACEHOLDER");
                        ftp.putFile(path, SFTP_UPDATE_TARGET_FILE);

                        UpdateAction = "Done";
                        UpdateProgress = 3.0;
                    }
                    else
                    {
                        exception = new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                            MethodBase.GetCurrentMethod().Name, "Config file update failed",
                            ElsalixException.Cause.FirmwareUpdateFailure);
                    }
                }
            }
            catch (Exception ex)
            {
                exception = new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    ex, ElsalixException.Cause.FirmwareUpdateFailure);
            }

            // A false result from updateConfigFile and any thrown exception both end up here.
            if (exception != null)
            {
                closeExclusiveConnection(ra);
                ConnectionStatus = originalStatus;

                throw exception;
            }

        }

        /// <summary>
        /// The package path is applicationPath, a backslash, the model prefix with a dash, the
        /// application version's string form and .halpkg; for HAL2 the prefix is hal2-. The common
        /// package is added first, then Update runs against the target address.
        /// </summary>
        private void updateHal(RemoteAdapter ra, string address)
        {
            string packagepath = "";

            switch ((DeviceModel)Model)
            {
                case DeviceModel.HAL1X:
                    packagepath = _configMgr.applicationPath + @"\hal1x-" + _configMgr.ApplicationVersion.ToString() + ".halpkg";
                    break;

                case DeviceModel.HAL1:
                    packagepath = _configMgr.applicationPath + @"\hal1-" + _configMgr.ApplicationVersion.ToString() + ".halpkg";
                    break;

                case DeviceModel.HAL2:
                    packagepath = _configMgr.applicationPath + @"\hal2-" + _configMgr.ApplicationVersion.ToString() + ".halpkg";
                    break;

                case DeviceModel.HAL3:
                    packagepath = _configMgr.applicationPath + @"\hal3-" + _configMgr.ApplicationVersion.ToString() + ".halpkg";
                    break;

                case DeviceModel.HAL3s:
                    packagepath = _configMgr.applicationPath + @"\hal3s-" + _configMgr.ApplicationVersion.ToString() + ".halpkg";
                    break;

                case DeviceModel.HAL4:
                    packagepath = _configMgr.applicationPath + @"\hal4-" + _configMgr.ApplicationVersion.ToString() + ".halpkg";
                    break;
                // An unknown model throws here, before _halUpdate is created, so there is nothing
                // to abort.
                default:
                    throw new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                                "Unknown host type");
            }

            // Create the firmware update object.
            _halUpdate = new HalUpdate();
            // Set before the update starts so disconnect, cancelUpdate and ra_OnError can abort
            // it, and hooked first so every progress report reaches the notifying properties.
            _halUpdate.OnProgress += _halUpdate_OnProgress;

            try
            {
                // The common package name follows the same pattern with halcommon- as its prefix
                // and is added before Update is called.
                _halUpdate.AddCommonPackage(_configMgr.applicationPath + @"\halcommon-" + _configMgr.ApplicationVersion.ToString() + ".halpkg");

                _halUpdate.Update(address, packagepath);

                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "Firmware Update", "Update Successful: " + address);
            }
            catch (HalUpdateException uex)
            {
                // Both catch branches wrap the failure as FirmwareUpdateFailure; the general
                // branch also logs the stack trace.
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "Firmware Update", "HalUpdateException: " + address);

                throw new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                            uex, ElsalixException.Cause.FirmwareUpdateFailure);
            }
            catch (Exception ex)
            {
                string log = "Exception updating " + address + ": " + ex.Message + "\n" + ex.StackTrace;

                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                    "Firmware Update", log);

                throw new ElsalixException(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                            ex, ElsalixException.Cause.FirmwareUpdateFailure);
            }
            finally
            {
                // Runs on success and failure: closes the exclusive connection, unhooks progress,
                // clears _halUpdate so later cancel or disconnect calls find nothing to abort, and
                // resets the progress display.
                if (ra != null)
                {
                    Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                        "Firmware Update", "Closing exclusive connection:" + address);
                    ra.OnError -= ra_OnError;
                    ra.Disconnect();
                }

                _halUpdate.OnProgress -= _halUpdate_OnProgress;

                _halUpdate = null;

                UpdateProgress = 0.0f;
                UpdateAction = "";
                UpdatePackage = "";
            }
        }
    }
}
