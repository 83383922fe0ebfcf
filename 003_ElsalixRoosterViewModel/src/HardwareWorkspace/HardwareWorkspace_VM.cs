using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// The hardware workspace of a configuration: the HAL with the devices on its ports and down
    /// its expansion chain. Devices are added by model on the first free port of their family,
    /// selected, and their property windows opened.
    /// </summary>
    public class HardwareWorkspace_VM : ViewModelBase
    {
        #region Fields
        private RelayCommand<Port_VM> _selectDevice;
        private RelayCommand<Port_VM> _pickPortModel;
        private RelayCommand<BaseDevice_VM> _showModelProperties;
        #endregion

        public HardwareWorkspace_VM(ConfigManager configMgr)
        {
            SelectionManager = new SelectionManager();
            NavigationManagerVM = new NavigationManager_VM(Constants.NavigationConstants.Default_HardwareWorkspaceBorderX, Constants.NavigationConstants.Default_HardwareWorkspaceBorderY);
            Device host = configMgr.ConfiguredHost;
            HostDeviceVM = new HalBase_VM(Model_IDConverters.GetDeviceModel(host.ModelID), host);
            TopLevelDevices = new ObservableCollection<Device_VM>();
            UpdateTopLevelDevices();
            PaletteFamilies = new ObservableCollection<HardwarePaletteFamily_VM>
            {
                new HardwarePaletteFamily_VM(FAMILY_TYPE.EXP), new HardwarePaletteFamily_VM(FAMILY_TYPE.RAD), new HardwarePaletteFamily_VM(FAMILY_TYPE.DR)
            };
        }

        #region Properties
        /// <summary>
        /// The HAL.
        /// </summary>
        public HalBase_VM HostDeviceVM { get; private set; }

        public SelectionManager SelectionManager { get; private set; }

        /// <summary>
        /// Where the workspace is looked at (scale, offset, bird's-eye view).
        /// </summary>
        public NavigationManager_VM NavigationManagerVM { get; private set; }

        /// <summary>
        /// The expansion navigator's top and bottom edges, given by the navigator's view.
        /// </summary>
        public EXPNavEdgeScroll_VM EXPNavEdgeScrollTopVM { get; set; }

        public EXPNavEdgeScroll_VM EXPNavEdgeScrollBottomVM { get; set; }

        /// <summary>
        /// The HAL and the expansions of its chain, in chain order.
        /// </summary>
        public ObservableCollection<Device_VM> TopLevelDevices { get; private set; }

        /// <summary>
        /// The free expansion port at the chain's end (its placeholder is EXP0), where an
        /// expansion is dropped or picked; null when the chain has none.
        /// </summary>
        public Port_VM FreeExpansionPortVM { get; private set; }

        /// <summary>
        /// The hardware palette: the models that go on the HAL's ports and down its expansion
        /// chain, by family.
        /// </summary>
        public ObservableCollection<HardwarePaletteFamily_VM> PaletteFamilies { get; private set; }
        #endregion

        #region Commands
        /// <summary>
        /// Selects the device on the port.
        /// </summary>
        public RelayCommand<Port_VM> SelectDevice
        {
            get
            {
                return _selectDevice ?? (_selectDevice = new RelayCommand<Port_VM>(port => SelectionManager.SelectItem(port.ConfiguredDeviceVM)));
            }
        }

        /// <summary>
        /// Asks the View for a model of the port's palette family (the payload's DataContext) and
        /// puts a device of it on the port, in the place of the device there (the Model deletes
        /// that one first).
        /// </summary>
        public RelayCommand<Port_VM> PickPortModel
        {
            get
            {
                return _pickPortModel ?? (_pickPortModel = new RelayCommand<Port_VM>(port =>
                {
                    MessagingPayload payload = new MessagingPayload
                    {
                        Parameter = port,
                        DataContext = PaletteFamilies.First(family => family.Family == port.Family),
                        Callback = model =>
                        {
                            if (model is DEVICE_MODEL)
                            {
                                port.RemoveDevice();
                                port.AddDevice((DEVICE_MODEL)model);
                                if (port.Family == FAMILY_TYPE.EXP)
                                {
                                    UpdateTopLevelDevices();
                                }
                            }
                        }
                    };
                    VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Device Model Picker Window");
                }));
            }
        }

        /// <summary>
        /// Opens the device's property window; the HAL's is the network settings of the
        /// connected HAL, as the main window's menu opens them, while one is connected.
        /// </summary>
        public RelayCommand<BaseDevice_VM> ShowModelProperties
        {
            get
            {
                return _showModelProperties ?? (_showModelProperties = new RelayCommand<BaseDevice_VM>(deviceVM =>
                {
                    Device_VM device = deviceVM as Device_VM;
                    if (device is HalBase_VM)
                    {
                        if (VMLocator.MainStatic.IsHostConnected)
                        {
                            MessagingPayload payload = new MessagingPayload { Parameter = device, DataContext = new HALProperty_VM(VMLocator.ConfigurationStatic.ConfigManager.Host) };
                            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Device Window");
                        }
                    }
                    else if (device != null && device.PropertyVM != null)
                    {
                        MessagingPayload payload = new MessagingPayload { Parameter = device, DataContext = device.PropertyVM };
                        VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Device Window");
                    }
                    // A RAD27's USB control item opens the properties of the block on its audio ports.
                    Rad_VM rad = deviceVM as Rad_VM;
                    if (rad != null && rad.USBConnectedControlItemVM != null)
                    {
                        VMLocator.MainStatic.UIMessenger.Send(new MessagingPayload { Parameter = rad.USBConnectedControlItemVM.Control }, "Show ControlItem Properties");
                    }
                }));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a device of the model on the first free port of its family; null when there is
        /// none.
        /// </summary>
        public Device_VM AddDevice(DEVICE_MODEL model)
        {
            Port_VM port = HostDeviceVM.GetFirstAvailblePortByFamily(Model_IDConverters.GetFamilyType(model));
            if (port == null)
            {
                return null;
            }
            port.AddDevice(model);
            if (port.Family == FAMILY_TYPE.EXP)
            {
                UpdateTopLevelDevices();
            }
            return port.ConfiguredDeviceVM as Device_VM;
        }

        /// <summary>
        /// The view model of a device of the configuration; null when none stands for it.
        /// </summary>
        public Device_VM FindDeviceVM(Device device)
        {
            return HostDeviceVM.GetFirstMatchingDeviceVM(device);
        }

        /// <summary>
        /// An expansion moved in the chain: the chain's devices are listed again.
        /// </summary>
        public void MoveExpDevice(ExpansionBase_VM expansionVM)
        {
            UpdateTopLevelDevices();
        }

        /// <summary>
        /// Two expansions swapped places in the chain: the chain's devices are listed again.
        /// </summary>
        public void SwapExpDevices(ExpansionBase_VM expansionVM1, ExpansionBase_VM expansionVM2)
        {
            UpdateTopLevelDevices();
        }

        /// <summary>
        /// Shows the one top-level device in the workspace.
        /// </summary>
        public void SetVisibleTopLevelDevice(Device_VM deviceVM)
        {
            foreach (Device_VM topLevelDevice in TopLevelDevices)
            {
                topLevelDevice.IsVisibleInWorkspace = topLevelDevice == deviceVM;
            }
        }

        public override void Cleanup()
        {
            SelectionManager.DeselectAll();
            HostDeviceVM.CloseAllDialogs();
            HostDeviceVM.Cleanup();
            base.Cleanup();
        }

        /// <summary>
        /// Lists the chain's devices again (after an expansion was added, moved, swapped or
        /// removed) and its free expansion port; the device shown keeps its place in the list (the
        /// HAL when the list got shorter than that).
        /// </summary>
        public void UpdateTopLevelDevices()
        {
            int visible = TopLevelDevices.IndexOf(TopLevelDevices.FirstOrDefault(d => d.IsVisibleInWorkspace));
            TopLevelDevices.Clear();
            TopLevelDevices.Add(HostDeviceVM);
            ExpansionPort_VM expansionPort = HostDeviceVM.ExpansionPortVM;
            while (expansionPort != null && expansionPort.ExpansionVM != null)
            {
                TopLevelDevices.Add(expansionPort.ExpansionVM);
                expansionPort.ExpansionVM.UpdateConnectedPosition();
                expansionPort = expansionPort.ExpansionVM.ExpansionPortVM;
            }
            SetVisibleTopLevelDevice(TopLevelDevices[visible >= 0 && visible < TopLevelDevices.Count ? visible : 0]);
            FreeExpansionPortVM = HostDeviceVM.GetFirstAvailblePortByFamily(FAMILY_TYPE.EXP);
            RaisePropertyChanged("FreeExpansionPortVM");
        }
        #endregion
    }
}
