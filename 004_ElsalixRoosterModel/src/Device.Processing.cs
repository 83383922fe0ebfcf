using System.Collections.Generic;
using System.Linq;

using Elsalix.ElsalixFrame.Enums;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A device's part in the processing view: its audio channels, each with its block, and its
    /// place on the expansion bus.
    /// </summary>
    public abstract partial class Device
    {
        #region Fields
        private List<AudioPort> _audioPorts = new List<AudioPort>();
        #endregion

        #region Properties
        /// <summary>
        /// The device's audio channels: its inputs, then its outputs (see DeviceDefinition).
        /// </summary>
        public List<AudioPort> AudioPorts
        {
            get { return _audioPorts; }
        }
        #endregion

        #region Methods
        private void createAudioPorts(DeviceDefinition definition)
        {
            for (uint sequence = 1; sequence <= definition.AudioInputs; sequence++)
            {
                _audioPorts.Add(new AudioPort(this, (uint)_audioPorts.Count + 1, sequence, AudioDirection.Input));
            }
            for (uint sequence = 1; sequence <= definition.AudioOutputs; sequence++)
            {
                _audioPorts.Add(new AudioPort(this, (uint)_audioPorts.Count + 1, sequence, AudioDirection.Output));
            }
        }

        /// <summary>
        /// Gives a new device's audio channels their blocks (BlockSimpleDeviceLink), each below the
        /// blocks already on the canvas, as the palette places a block.
        /// </summary>
        private void addLinkBlocks()
        {
            foreach (AudioPort audioPort in _audioPorts)
            {
                Block.CreateDeviceBlock(_configMgr, audioPort, 0, _configMgr.Blocks.Count == 0 ? 0 : _configMgr.Blocks.Max(block => block.Y) + 8);
            }
        }

        /// <summary>
        /// Deletes the blocks of the device's audio channels, with their branches and bus routes,
        /// and compiles the chain once after them.
        /// </summary>
        private void deleteLinkBlocks()
        {
            bool deleted = false;
            foreach (AudioPort audioPort in _audioPorts)
            {
                if (audioPort.LinkedNode != null)
                {
                    audioPort.LinkedNode.ParentBlock.Delete(true);
                    audioPort.LinkedNode = null;
                    deleted = true;
                }
            }
            if (deleted)
            {
                _configMgr.DSPManager.Compile(false);
            }
        }

        /// <summary>
        /// An expansion unit's address on the expansion bus, until the HAL reports it: its place
        /// in the chain of units from the host (the first is net 1), each peripheral its own node.
        /// </summary>
        private void setBusAddress()
        {
            if ((Family != DeviceFamily.Expansion && Family != DeviceFamily.ExpansionX)
                || (_parentPort.PortType != PortType.Exp && _parentPort.PortType != PortType.ExpX))
            {
                return;
            }
            Device parent = _parentPort.ParentDevice;
            uint net = (parent.Family == DeviceFamily.Host ? 0 : parent.Peripherals[0].Address.Net) + 1;
            foreach (Peripheral peripheral in _peripherals)
            {
                peripheral.Address = new RoosterNetAddress { Net = net, Node = peripheral.PeripheralID };
            }
        }
        #endregion
    }
}
