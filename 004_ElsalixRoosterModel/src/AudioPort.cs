using Elsalix.ElsalixFrame.Enums;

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
        private uint _audioPortID;
        private uint _sequence;
        private AudioDirection _direction;
        #endregion

        /// <summary>
        /// audioPortID is the port's number among all its device's audio ports, from 1; sequence
        /// its number among those of its direction. An Input port brings audio from the device
        /// into the processing, an Output port takes it out to the device.
        /// </summary>
        internal AudioPort(Device parentDevice, uint audioPortID, uint sequence, AudioDirection direction)
        {
            _parentDevice = parentDevice;
            _audioPortID = audioPortID;
            _sequence = sequence;
            _direction = direction;
        }

        #region Properties
        public Device ParentDevice
        {
            get { return _parentDevice; }
        }

        public uint AudioPortID
        {
            get { return _audioPortID; }
        }

        public AudioDirection Direction
        {
            get { return _direction; }
        }

        /// <summary>
        /// The node of the device's block (BlockSimpleDeviceLink) that carries this channel.
        /// </summary>
        public Node LinkedNode { get; internal set; }

        /// <summary>
        /// The 1-based number of the channel on its device, among those of its direction.
        /// </summary>
        public uint Sequence
        {
            get { return _sequence; }
        }
        #endregion
    }
}
