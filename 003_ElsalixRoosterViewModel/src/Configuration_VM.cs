using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The open configuration: its ConfigManager, the workspaces built from it, and the status
    /// of the load that the load status window follows. Configurations are created, opened and
    /// closed here.
    /// </summary>
    public partial class Configuration_VM : ViewModelBase
    {
        #region Fields
        private ConfigManager _configManager;
        private HardwareWorkspace_VM _hardwareWorkspaceVM;
        private LOAD_STATUS _loadStatus = LOAD_STATUS.NOT_LOADING;
        private LOAD_TYPE _loadType = LOAD_TYPE.OPEN;
        private bool _isCompilerEnabled = true;
        #endregion

        public Configuration_VM()
        {
            ResourcesExceededDevices = new ObservableCollection<Device_VM>();
        }

        #region Properties
        /// <summary>
        /// The configuration's Model; null while none is open.
        /// </summary>
        public ConfigManager ConfigManager
        {
            get { return _configManager; }
            private set
            {
                _configManager = value;
                RaisePropertyChanged("ConfigManager");
            }
        }

        public HardwareWorkspace_VM HardwareWorkspaceVM
        {
            get { return _hardwareWorkspaceVM; }
            private set
            {
                _hardwareWorkspaceVM = value;
                RaisePropertyChanged("HardwareWorkspaceVM");
            }
        }

        public LOAD_STATUS LoadStatus
        {
            get { return _loadStatus; }
            set
            {
                _loadStatus = value;
                RaisePropertyChanged("LoadStatus");
            }
        }

        public LOAD_TYPE LoadType
        {
            get { return _loadType; }
            set
            {
                _loadType = value;
                RaisePropertyChanged("LoadType");
            }
        }

        /// <summary>
        /// False while a series of processing edits is made; the chain is compiled once it is
        /// enabled again.
        /// </summary>
        public bool IsCompilerEnabled
        {
            get { return _isCompilerEnabled; }
        }

        /// <summary>
        /// The devices that exceed the HAL's resources.
        /// </summary>
        public ObservableCollection<Device_VM> ResourcesExceededDevices { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a configuration in a new file with a HAL of the model, and opens it.
        /// </summary>
        public void New(string file, DEVICE_MODEL hostModel)
        {
            load(LOAD_TYPE.NEW, () => ConfigManager.New(file, (DeviceModel)Model_IDConverters.GetModelID(hostModel)));
        }

        /// <summary>
        /// Opens the configuration of a file.
        /// </summary>
        public void Open(string file)
        {
            load(LOAD_TYPE.OPEN, () => ConfigManager.Open(file));
        }

        /// <summary>
        /// Closes the configuration: its workspaces go, then its file.
        /// </summary>
        public void Close()
        {
            if (_configManager == null)
            {
                return;
            }
            closeHostList();
            closeWorkspaces();
            ResourcesExceededDevices.Clear();
            _configManager.Close();
            ConfigManager = null;
        }

        /// <summary>
        /// Stops compiling the processing while a series of edits is made, and compiles it once
        /// it is enabled again.
        /// </summary>
        public void EnableCompiler(bool enable)
        {
            bool wasEnabled = _isCompilerEnabled;
            _isCompilerEnabled = enable;
            if (enable && !wasEnabled && _configManager != null)
            {
                _configManager.DSPManager.Compile();
            }
        }

        /// <summary>
        /// Keeps the list of devices that exceed the HAL's resources up to date.
        /// </summary>
        public void UpdateResourcesExceededDevices(Device_VM deviceVM)
        {
            if (deviceVM.IsResourcesExceeded)
            {
                if (!ResourcesExceededDevices.Contains(deviceVM))
                {
                    ResourcesExceededDevices.Add(deviceVM);
                }
            }
            else
            {
                ResourcesExceededDevices.Remove(deviceVM);
            }
        }

        /// <summary>
        /// Closes the open configuration and loads another one, then builds its workspaces; the
        /// load status goes from loading to updating views to complete, and back to not loading.
        /// </summary>
        private void load(LOAD_TYPE loadType, System.Func<ConfigManager> loader)
        {
            Close();
            LoadType = loadType;
            LoadStatus = LOAD_STATUS.LOADING;
            try
            {
                ConfigManager = loader();
                LoadStatus = LOAD_STATUS.UPDATING_VIEWS;
                HardwareWorkspaceVM = new HardwareWorkspace_VM(_configManager);
                openWorkspaces();
                LoadStatus = LOAD_STATUS.OPERATION_COMPLETE;
            }
            finally
            {
                LoadStatus = LOAD_STATUS.NOT_LOADING;
            }
        }

        private void closeWorkspaces()
        {
            closeProcessingWorkspace();
            if (_hardwareWorkspaceVM != null)
            {
                _hardwareWorkspaceVM.Cleanup();
                HardwareWorkspaceVM = null;
            }
        }

        /// <summary>
        /// The processing workspace, built and closed by Configuration_VM.Processing.cs.
        /// </summary>
        partial void openWorkspaces();

        partial void closeProcessingWorkspace();
        #endregion
    }
}
