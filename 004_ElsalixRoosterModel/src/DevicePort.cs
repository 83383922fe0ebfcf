using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A port of a device, and the device on it, if any. Devices are added to a port by model
    /// number, or pasted on it from a copied device.
    /// </summary>
    public class DevicePort : ObservableObject
    {
        #region Fields
        private Device _parentDevice;
        private uint _portNumber;
        private PortType _portType;
        private Device _device;
        private DetectedDevice _detectedDevice = new DetectedDevice();
        #endregion

        internal DevicePort(Device parentDevice, uint portNumber, PortType portType) : base(true)
        {
            _parentDevice = parentDevice;
            _portNumber = portNumber;
            _portType = portType;
        }

        #region Properties
        public Device ParentDevice
        {
            get { return _parentDevice; }
        }

        public uint PortNumber
        {
            get { return _portNumber; }
        }

        public PortType PortType
        {
            get { return _portType; }
        }

        /// <summary>
        /// The port's number among its device's ports of its type, counted from 1.
        /// </summary>
        public uint Sequence
        {
            get
            {
                uint sequence = 0;
                foreach (DevicePort port in _parentDevice.Ports)
                {
                    if (port.PortType == _portType && port.PortNumber <= _portNumber)
                    {
                        sequence++;
                    }
                }
                return sequence;
            }
        }

        /// <summary>
        /// The device on the port; null when the port is free.
        /// </summary>
        public Device Device
        {
            get { return _device; }
        }

        /// <summary>
        /// The device the HAL finds on the port.
        /// </summary>
        public DetectedDevice DetectedDevice
        {
            get { return _detectedDevice; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new device of the model on the free port, with the device controls of its
        /// model; a model number that no class stands for gives a third-party device (SBR).
        /// </summary>
        public Device AddDevice(uint model, ConfigManager configMgr)
        {
            checkFree();
            return DeviceFactory.GetDevice(configMgr, this, model);
        }

        /// <summary>
        /// Pastes a copy of a device (see ConfigManager.CopyDevice) on the free port.
        /// </summary>
        public Device PasteDevice(Device copy, ConfigManager configMgr)
        {
            checkFree();
            return DeviceFactory.PasteDevice(configMgr, this, copy.deviceMessage);
        }

        internal void attach(Device device)
        {
            _device = device;
            device.ParentPort = this;
            RaisePropertyChanged("Device");
        }

        internal void detach()
        {
            _device = null;
            RaisePropertyChanged("Device");
        }

        private void checkFree()
        {
            if (_device != null)
            {
                throw new System.InvalidOperationException("Port " + _portNumber + " of " + _parentDevice.Name + " holds a device.");
            }
        }
        #endregion
    }
}
