namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One peripheral of a device (its main board, a mic input, ...) and its parameters, keyed
    /// by parameter number times 256 (item n of a list is at key + n * 256).
    /// </summary>
    public class Peripheral
    {
        /// <summary>
        /// The mic input peripheral of the devices that have one.
        /// </summary>
        public const int MIC_INPUT_ID = 1;

        private uint _peripheralID;
        private Device _parentDevice;
        private PeripheralParameterList _peripheralParameters;
        private RoosterNetAddress _address;

        internal Peripheral(ConfigManager configMgr, Device parentDevice, uint peripheralID)
        {
            _peripheralID = peripheralID;
            _parentDevice = parentDevice;
            _peripheralParameters = new PeripheralParameterList(configMgr, this);
        }

        public uint PeripheralID
        {
            get { return _peripheralID; }
        }

        public Device ParentDevice
        {
            get { return _parentDevice; }
        }

        public PeripheralParameterList PeripheralParameters
        {
            get { return _peripheralParameters; }
        }

        /// <summary>
        /// The peripheral's address on the expansion bus, as the HAL reports it.
        /// </summary>
        public RoosterNetAddress Address
        {
            get { return _address; }
            internal set { _address = value; }
        }
    }
}
