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
        /// <summary>
        /// The keys (this slice's own) of the device's peripheral parameters that keep the level,
        /// mute and invert of its input channel 1; channel n is at the key + n - 1, and an output
        /// channel's are OUTPUT_KEY_OFFSET further.
        /// </summary>
        internal const uint LEVEL_KEY = 12544u;
        internal const uint MUTE_KEY = 12800u;
        internal const uint INVERT_KEY = 13056u;
        internal const uint OUTPUT_KEY_OFFSET = 1024u;
        private AudioPort _audioPort;
        private bool _signal;
        private bool _overload;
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
        /// Whether the HAL sees signal, and overload, on the channel.
        /// </summary>
        public bool Signal
        {
            get { return _signal; }
            internal set
            {
                _signal = value;
                RaisePropertyChanged("Signal");
            }
        }

        public bool Overload
        {
            get { return _overload; }
            internal set
            {
                _overload = value;
                RaisePropertyChanged("Overload");
            }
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

        /// <summary>
        /// The channel's level (dB), mute and invert, in that order; none on a copy.
        /// </summary>
        protected override void createECMParameters(ControlParameterList parameters)
        {
            if (_audioPort == null)
            {
                return;
            }
            uint offset = _audioPort.Sequence - 1 + (_audioPort.Direction == AudioDirection.Output ? OUTPUT_KEY_OFFSET : 0);
            PeripheralParameterList pps = _audioPort.ParentDevice.Peripherals[0].PeripheralParameters;
            parameters.Add(createParameter(pps[LEVEL_KEY + offset], ControlParameterType.LevelValue, "Level"));
            parameters.Add(createParameter(pps[MUTE_KEY + offset], ControlParameterType.BooleanValue, "Mute"));
            parameters.Add(createParameter(pps[INVERT_KEY + offset], ControlParameterType.BooleanValue, "Invert"));
        }

        /// <summary>
        /// The channel's meter.
        /// </summary>
        protected override void createMeters(MeterGroup meters)
        {
            meters.Add(new Meter(XBusInput ? "Input" : "Output"));
        }
    }
}
