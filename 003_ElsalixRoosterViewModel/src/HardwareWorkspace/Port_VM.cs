using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A port of a device in the hardware workspace and what stands on it: the configured
    /// device's view model (a placeholder when the port is free) and the device the HAL finds
    /// there. A port of the HAL's logic and relay connections has no Model port; its view model
    /// is given.
    /// </summary>
    public class Port_VM : ViewModelBase
    {
        #region Fields
        private readonly DevicePort _port;
        private readonly PropertyObserver<DevicePort> _observer;
        private BaseDevice_VM _configuredDeviceVM;
        #endregion

        #region Construction
        public Port_VM(DevicePort port, FAMILY_TYPE family, Device_VM parentDeviceVM)
        {
            _port = port;
            Family = family;
            ParentDeviceVM = parentDeviceVM;
            if (_port != null)
            {
                DetectedDeviceVM = new DetectedDevice_VM(_port.DetectedDevice, this);
                _observer = new PropertyObserver<DevicePort>(_port).RegisterHandler(n => n.Device, n => updateConfiguredDeviceVM());
            }
            updateConfiguredDeviceVM();
        }

        /// <summary>
        /// A port that holds a given view model (the HAL's logic and relay connections).
        /// </summary>
        public Port_VM(FAMILY_TYPE family, Device_VM parentDeviceVM, BaseDevice_VM configuredDeviceVM)
        {
            Family = family;
            ParentDeviceVM = parentDeviceVM;
            _configuredDeviceVM = configuredDeviceVM;
            configuredDeviceVM.PortVM = this;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The Model's port; null for a logic or relay connection.
        /// </summary>
        public DevicePort Port
        {
            get { return _port; }
        }

        public FAMILY_TYPE Family { get; private set; }

        /// <summary>
        /// The device the port belongs to.
        /// </summary>
        public Device_VM ParentDeviceVM { get; private set; }

        /// <summary>
        /// The view model of what the configuration puts on the port.
        /// </summary>
        public BaseDevice_VM ConfiguredDeviceVM
        {
            get { return _configuredDeviceVM; }
            set
            {
                _configuredDeviceVM = value;
                RaisePropertyChanged("ConfiguredDeviceVM");
            }
        }

        public DetectedDevice_VM DetectedDeviceVM { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new device of the model on the free port.
        /// </summary>
        public Device AddDevice(DEVICE_MODEL model)
        {
            return _port.AddDevice(Model_IDConverters.GetModelID(model), VMLocator.ConfigurationStatic.ConfigManager);
        }

        /// <summary>
        /// Removes the device on the port, with the devices on its ports.
        /// </summary>
        public void RemoveDevice()
        {
            if (_port != null && _port.Device != null)
            {
                _port.Device.Delete();
            }
        }

        public override void Cleanup()
        {
            if (_observer != null)
            {
                _observer.UnregisterHandler(n => n.Device);
            }
            if (DetectedDeviceVM != null)
            {
                DetectedDeviceVM.Cleanup();
            }
            if (_configuredDeviceVM != null)
            {
                _configuredDeviceVM.Cleanup();
            }
            base.Cleanup();
        }

        /// <summary>
        /// Makes the view model of the device now on the port, closing the old one's windows.
        /// </summary>
        private void updateConfiguredDeviceVM()
        {
            Device_VM oldVM = _configuredDeviceVM as Device_VM;
            if (oldVM != null)
            {
                oldVM.CloseAllDialogs();
                oldVM.Cleanup();
            }
            ConfiguredDeviceVM = HardwareVMManager.CreateDeviceVM(this, _port != null ? _port.Device : null);
        }
        #endregion
    }
}
