namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One audio channel of a device, numbered from 1 on that device. A node of a block that
    /// stands for the channel carries it, so routing can find the device and its place on the
    /// host.
    /// </summary>
    public class AudioPort
    {
        #region Fields
        private Device _parentDevice;
        private uint _sequence;
        #endregion

        internal AudioPort(Device parentDevice, uint sequence)
        {
            _parentDevice = parentDevice;
            _sequence = sequence;
        }

        #region Properties
        public Device ParentDevice
        {
            get { return _parentDevice; }
        }

        /// <summary>
        /// The 1-based number of the channel on its device.
        /// </summary>
        public uint Sequence
        {
            get { return _sequence; }
        }
        #endregion
    }
}
