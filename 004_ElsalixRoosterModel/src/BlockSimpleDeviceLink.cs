using System;
using System.Runtime.Serialization;

using Elsalix.ElsalixFrame.Enums;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The block of one audio channel of a device (type 83), made with the device. For an input
    /// channel the device's audio comes in on its input node (which carries the AudioPort) and
    /// leaves for the processing from its output node; the audio reaches the host over the
    /// expansion bus (XBusInput). An output channel is the other way round (XBusOutput).
    /// </summary>
    [Serializable]
    public class BlockSimpleDeviceLink : Block
    {
        #region Protected and Private Fields and Constants
        private const string CLASSNAME = "BlockSimpleDeviceLink";
        internal const uint BLOCK_TYPE_ID = 83u;
        /// <summary>
        /// The key of the device's peripheral parameter (peripheral 0) that stores the bus
        /// channels of its input channel 1; channel n is at this key + n - 1.
        /// </summary>
        internal const uint XBUS_CHANNEL_KEY = 12288u;
        private AudioPort _audioPort;
        #endregion

        internal BlockSimpleDeviceLink(ConfigManager configMgr, MsgBlock blockMessage, AudioPort audioPort, Block parentBlock)
            : base(configMgr, blockMessage, audioPort.ParentDevice)
        {
            _audioPort = audioPort;
            if (parentBlock != null)
            {
                ParentBlock = parentBlock;
            }
            bool input = audioPort.Direction == AudioDirection.Input;
            addNodeGroup(_inputNodeGroups, NodeType.InputPort, input ? audioPort : null);
            addNodeGroup(_outputNodeGroups, NodeType.OutputPort, input ? null : audioPort);
        }

        protected BlockSimpleDeviceLink(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region Public Properties
        /// <summary>
        /// The device channel; null on a copy.
        /// </summary>
        public AudioPort AudioPort
        {
            get { return _audioPort; }
        }

        public override bool XBusInput
        {
            get { return _audioPort != null && _audioPort.Direction == AudioDirection.Input; }
        }

        public override bool XBusOutput
        {
            get { return _audioPort != null && _audioPort.Direction == AudioDirection.Output; }
        }

        /// <summary>
        /// The device's parameter for the bus channels of an input channel; null for an output
        /// channel, which keeps its channel on its input node.
        /// </summary>
        public override PeripheralParameter InputXBusChannelPP
        {
            get
            {
                if (!XBusInput)
                {
                    return null;
                }
                return _audioPort.ParentDevice.Peripherals[0].PeripheralParameters[XBUS_CHANNEL_KEY + _audioPort.Sequence - 1];
            }
        }
        #endregion
    }
}
