using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Firmware;
using Elsalix.Rooster.Comm;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The hub of one configuration: its database, its devices and their controls and
    /// parameters by id, and the managers that every Model class is handed.
    /// </summary>
    public partial class ConfigManager
    {
        #region Constants
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "ConfigManager";
        #endregion

        #region Fields
        private DatabaseManager _dbManager;
        private RemoteAdapter _adapter = new RemoteAdapter();
        private ElsalixObservableCollection<Device> _devices = new ElsalixObservableCollection<Device>();
        private Dictionary<uint, Control> _controls = new Dictionary<uint, Control>();
        private Dictionary<uint, ControlParameter> _controlParameters = new Dictionary<uint, ControlParameter>();
        private Dictionary<uint, PeripheralParameter> _peripheralParameters = new Dictionary<uint, PeripheralParameter>();
        private PresetManager _presetManager = new PresetManager();
        private LinkManager _linkManager = new LinkManager();
        private UserAccessManager _userAccessManager = new UserAccessManager();
        private ControlPageManager _controlPageManager;
        private XBusManager _xBusManager;
        private DSPManager _dspManager;
        private BlockList _blocks = new BlockList();
        private ElsalixObservableCollection<Branch> _branches = new ElsalixObservableCollection<Branch>();
        private ElsalixObservableCollection<Branch> _internalBranches = new ElsalixObservableCollection<Branch>();
        private Dictionary<uint, Node> _nodes = new Dictionary<uint, Node>();
        private Stack<UndoStackItem> _undoStack = new Stack<UndoStackItem>();
        private Device _configuredHost;
        #endregion

        #region Constructors
        private ConfigManager(string file)
        {
            _dbManager = new DatabaseManager(file);
            _controlPageManager = new ControlPageManager(this);
            _xBusManager = new XBusManager(this);
            _dspManager = new DSPManager(this);
        }

        /// <summary>
        /// Starts a configuration in a new database file, with a HAL of the model.
        /// </summary>
        public static ConfigManager New(string file, DeviceModel hostModel)
        {
            if (File.Exists(file))
            {
                throw new IOException("The configuration file exists: " + file);
            }
            ConfigManager configMgr = new ConfigManager(file);
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, "New", "Configuration Operation", file);

            // A HAL is built from its device message only, as DeviceFactory says: the message of
            // a new one is stored first; then it gets the device controls of its model.
            MsgDevice hostMessage = new MsgDevice();
            hostMessage.model = (uint)hostModel;
            hostMessage.name = hostModel.ToString();
            configMgr.dbManager.CreateDevice(ref hostMessage);
            configMgr.dbManager.WriteConfiguration(hostMessage.deviceId, configMgr.SupportedConfigVersion, configMgr.ApplicationVersion);
            configMgr._configuredHost = DeviceFactory.GetDevice(configMgr, hostMessage);
            configMgr._configuredHost.addDeviceControls(true);
            configMgr.loadWeb();
            configMgr._presetManager.load(configMgr);
            configMgr._linkManager.load(configMgr);
            return configMgr;
        }

        /// <summary>
        /// Loads the configuration of a database file: its HAL, then every device on the ports.
        /// </summary>
        public static ConfigManager Open(string file)
        {
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("No configuration file: " + file, file);
            }
            ConfigManager configMgr = new ConfigManager(file);
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, "Open", "Configuration Operation", file);

            foreach (MsgDevice deviceMessage in configMgr.dbManager.ReadDevices())
            {
                Device device = DeviceFactory.GetDevice(configMgr, deviceMessage);
                if (configMgr._configuredHost == null)
                {
                    configMgr._configuredHost = device;
                }
            }
            configMgr.loadProcessing();
            configMgr.loadWeb();
            configMgr._presetManager.load(configMgr);
            configMgr._linkManager.load(configMgr);
            return configMgr;
        }

        /// <summary>
        /// Closes the configuration's database file.
        /// </summary>
        public void Close()
        {
            _dbManager.Close();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The version of the configurations this application writes.
        /// </summary>
        public ElsalixVersion SupportedConfigVersion
        {
            get { return new ElsalixVersion(1, 0, 0, 0); }
        }

        /// <summary>
        /// The application's version, written into each configuration file.
        /// </summary>
        public ElsalixVersion ApplicationVersion
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                return new ElsalixVersion(version.Major, version.Minor, version.Build, version.Revision);
            }
        }

        /// <summary>
        /// The folder the application runs from.
        /// </summary>
        public string applicationPath
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        public DatabaseManager dbManager
        {
            get { return _dbManager; }
        }

        public RemoteAdapter adapter
        {
            get { return _adapter; }
        }

        public ConnectionStatus ConnectionState
        {
            get { return _adapter.IsConnected ? ConnectionStatus.Up : ConnectionStatus.disconnected; }
        }

        /// <summary>
        /// The configuration's HAL.
        /// </summary>
        public Device ConfiguredHost
        {
            get { return _configuredHost; }
        }

        /// <summary>
        /// Every device of the configuration, the HAL first.
        /// </summary>
        public ElsalixObservableCollection<Device> Devices
        {
            get { return _devices; }
        }

        public Dictionary<uint, Control> Controls
        {
            get { return _controls; }
        }

        public Dictionary<uint, ControlParameter> ControlParameters
        {
            get { return _controlParameters; }
        }

        public Dictionary<uint, PeripheralParameter> PeripheralParameters
        {
            get { return _peripheralParameters; }
        }

        public PresetManager PresetManager
        {
            get { return _presetManager; }
        }

        public LinkManager LinkManager
        {
            get { return _linkManager; }
        }

        public UserAccessManager UserAccessManager
        {
            get { return _userAccessManager; }
        }

        public ControlPageManager ControlPageManager
        {
            get { return _controlPageManager; }
        }

        public XBusManager XBusManager
        {
            get { return _xBusManager; }
        }

        public DSPManager DSPManager
        {
            get { return _dspManager; }
        }

        /// <summary>
        /// The processing blocks of the configuration.
        /// </summary>
        public BlockList Blocks
        {
            get { return _blocks; }
        }

        /// <summary>
        /// The wires drawn between blocks.
        /// </summary>
        public ElsalixObservableCollection<Branch> Branches
        {
            get { return _branches; }
        }

        /// <summary>
        /// The wires the program makes itself, which are not drawn.
        /// </summary>
        public ElsalixObservableCollection<Branch> InternalBranches
        {
            get { return _internalBranches; }
        }

        /// <summary>
        /// The blocks' nodes, by node id.
        /// </summary>
        public Dictionary<uint, Node> Nodes
        {
            get { return _nodes; }
        }
        #endregion

        #region Methods
        public Device FindDevice(uint deviceId)
        {
            foreach (Device device in _devices)
            {
                if (device.DeviceID == deviceId)
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// A copy of the device for pasting (DevicePort.PasteDevice) or for taking its values
        /// (PasteDeviceValues).
        /// </summary>
        public Device CopyDevice(Device device)
        {
            return DeviceFactory.GetDevice(this, device, true);
        }

        /// <summary>
        /// Gives the device the values of a copied device of the same model.
        /// </summary>
        public void PasteDeviceValues(Device device, Device copy)
        {
            DeviceFactory.PasteDeviceValues(device, copy);
        }

        /// <summary>
        /// Records a change of one object, with its state before and after, for undo.
        /// </summary>
        internal void AddSimpleEntryToUndoStack(uint objectId, UndoObjectType objectType, object oldData, object newData,
            UndoOperation operation)
        {
            _undoStack.Push(new UndoStackItem(objectId, objectType, oldData, newData, operation));
        }
        #endregion
    }
}
