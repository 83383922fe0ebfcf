using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block of the processing view: a unit of processing, or a channel of a device, whose input
    /// and output node groups branches join. The kinds that carry audio over the expansion bus
    /// override the XBus members; the base takes no part in the bus. A block is stored in the
    /// configuration's database as its message (model.Block); a copy on the clipboard is its
    /// message only (data only: no nodes, nothing stored).
    /// </summary>
    [Serializable]
    public abstract partial class Block : ObservableRenamable, ISerializable
    {
        #region Protected and Private Fields and Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Block";
        protected ConfigManager _configMgr;
        protected MsgBlock _blockMessage;
        protected bool _dataOnly;
        protected List<NodeGroup> _inputNodeGroups = new List<NodeGroup>();
        protected List<NodeGroup> _outputNodeGroups = new List<NodeGroup>();
        protected BlockList _childBlocks = new BlockList();
        private ObservableRenamable _parentDevice;
        private Block _parentBlock;
        #endregion

        /// <summary>
        /// A block from its message: a stored one (blockId set; its nodes take the ids the
        /// message holds, or new ones), or one that is not stored (blockId 0, as the hidden
        /// passthru blocks). The message's x and y are its place on the processing canvas.
        /// </summary>
        protected Block(ConfigManager configMgr, MsgBlock blockMessage, ObservableRenamable parentDevice)
            : base(true)
        {
            _configMgr = configMgr;
            _blockMessage = blockMessage;
            _parentDevice = parentDevice;
            if (blockMessage.parentBlockId != 0)
            {
                ParentBlock = configMgr.FindBlock(blockMessage.parentBlockId);
            }
        }

        /// <summary>
        /// A copy from the clipboard: its message only.
        /// </summary>
        protected Block(SerializationInfo info, StreamingContext context)
            : base(true)
        {
            _dataOnly = true;
            _blockMessage = (MsgBlock)info.GetValue("message", typeof(MsgBlock));
        }

        #region Public Properties
        /// <summary>
        /// The block's stored id; 0 for a block that is not stored.
        /// </summary>
        public uint BlockID
        {
            get { return _blockMessage.blockId; }
        }

        public uint BlockTypeID
        {
            get { return _blockMessage.blockTypeId; }
        }

        /// <summary>
        /// The device the block belongs to: the configured host for a processing block.
        /// </summary>
        public ObservableRenamable ParentDevice
        {
            get { return _parentDevice; }
        }

        /// <summary>
        /// The block this one sits in; null for a block of the canvas.
        /// </summary>
        public Block ParentBlock
        {
            get { return _parentBlock; }
            internal set
            {
                _parentBlock = value;
                _blockMessage.parentBlockId = value == null ? 0 : value.BlockID;
                if (value != null && !value._childBlocks.Contains(this))
                {
                    value._childBlocks.Add(this);
                }
            }
        }

        public BlockList ChildBlocks
        {
            get { return _childBlocks; }
        }

        public override string Name
        {
            get { return _blockMessage.name; }
            set
            {
                _blockMessage.name = value;
                store();
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The block's place on the canvas; a stored block stores each change.
        /// </summary>
        public double X
        {
            get { return _blockMessage.x; }
            set
            {
                _blockMessage.x = value;
                store();
                RaisePropertyChanged("X");
            }
        }

        public double Y
        {
            get { return _blockMessage.y; }
            set
            {
                _blockMessage.y = value;
                store();
                RaisePropertyChanged("Y");
            }
        }

        public List<NodeGroup> InputNodeGroups
        {
            get { return _inputNodeGroups; }
        }

        public List<NodeGroup> OutputNodeGroups
        {
            get { return _outputNodeGroups; }
        }

        /// <summary>
        /// True for a block whose audio enters the processing from a device over the expansion
        /// bus, so that branches from it are routed as bus channels.
        /// </summary>
        public virtual bool XBusInput
        {
            get { return false; }
        }

        /// <summary>
        /// True for a block whose audio leaves the processing for a device over the expansion bus.
        /// </summary>
        public virtual bool XBusOutput
        {
            get { return false; }
        }

        /// <summary>
        /// The parameter that stores the bus channels feeding an XBusInput block: the downstream
        /// channel in bits 0-9 and the upstream channel in bits 10-19. Null for a block without
        /// one.
        /// </summary>
        public virtual PeripheralParameter InputXBusChannelPP
        {
            get { return null; }
        }

        /// <summary>
        /// The parameter that stores the bus channel an XBusOutput block receives. Null for a block
        /// that keeps it on its nodes instead (Node.XBusChannel, see SetXBusIndexValues).
        /// </summary>
        public virtual PeripheralParameter OutputXBusChannelPP
        {
            get { return null; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Makes a block of the type at x, y, stores it and adds it to the configuration's
        /// blocks. Type 144 is the hidden passthru output (not stored), type 83 a device's channel
        /// (made with its device, not here); the label and the wire tags have kinds of their own,
        /// every other type is a block of the host's DSP.
        /// </summary>
        public static Block CreateBlock(ConfigManager configMgr, uint blockTypeID, double x, double y, string name)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Processing View Block Operation",
                "BlockTypeID = " + blockTypeID);
            MsgBlock blockMessage = new MsgBlock();
            blockMessage.blockTypeId = blockTypeID;
            blockMessage.x = x;
            blockMessage.y = y;
            blockMessage.name = name;
            return createBlock(configMgr, blockMessage, null);
        }

        /// <summary>
        /// True when a copied block can be pasted as a new block: a block of the host's DSP or a
        /// label. A device's channel block stands for its channel and is never pasted as a new one.
        /// </summary>
        public static bool CanPasteBlock(ConfigManager configMgr, Block block)
        {
            return (block is BlockDSP || block is BlockLabel) && configMgr.ConfiguredHost != null;
        }

        /// <summary>
        /// Pastes a copied block (from the clipboard) as a new block with its own id, at the
        /// copy's X and Y, with the copy's type and name; xOriginal and yOriginal are where the
        /// copied block stood. Returns false, adding nothing, when CanPasteBlock refuses it.
        /// </summary>
        public static bool CreateBlockFromCopy(ConfigManager configMgr, Block block, double xOriginal, double yOriginal)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Processing View Block Operation",
                "BlockTypeID = " + block.BlockTypeID + ", from " + xOriginal + ", " + yOriginal + " to " + block.X + ", " + block.Y);
            if (!CanPasteBlock(configMgr, block))
            {
                return false;
            }
            MsgBlock blockMessage = new MsgBlock();
            blockMessage.blockTypeId = block.BlockTypeID;
            blockMessage.name = block.Name;
            blockMessage.x = block.X;
            blockMessage.y = block.Y;
            createBlock(configMgr, blockMessage, null);
            return true;
        }

        /// <summary>
        /// True when the copy's settings can be pasted onto this block (Paste): a block of the
        /// same type, other than this one (a copy of this block carries its id).
        /// </summary>
        public virtual bool IsPasteCompatible(Block copy)
        {
            return copy != null && copy.BlockID != BlockID && copy.BlockTypeID == BlockTypeID && !(this is BlockHALXPassthruOutput);
        }

        /// <summary>
        /// Takes the settings of a compatible copy: its name. A copy that is not compatible is
        /// refused (throws) and nothing changes.
        /// </summary>
        public virtual void Paste(Block copy)
        {
            if (!IsPasteCompatible(copy))
            {
                throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name,
                    "block not paste compatible");
            }
            Name = copy.Name;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("message", _blockMessage);
        }

        /// <summary>
        /// Deletes the block: the branches on its nodes go first, then the block leaves the
        /// configuration. The chain is then compiled once, without rebuilding the expansion-bus
        /// routes, unless the block goes with its deleted device (parentDeviceDeleted): that
        /// compile is then left to the device's deletion.
        /// </summary>
        public virtual void Delete(bool parentDeviceDeleted = false)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Processing View Block Operation",
                "BlockTypeID = " + BlockTypeID);
            List<NodeGroup> groups = new List<NodeGroup>(_inputNodeGroups);
            groups.AddRange(_outputNodeGroups);
            foreach (NodeGroup group in groups)
            {
                foreach (Node node in group)
                {
                    // A copy of the list, because each delete (and the release of its bus
                    // routes) removes branches from it.
                    foreach (Branch branch in new List<Branch>(node.ConnectedWires))
                    {
                        if (node.ConnectedWires.Contains(branch))
                        {
                            branch.unroute();
                            branch.delete(true);
                        }
                    }
                    _configMgr.Nodes.Remove(node.NodeID);
                }
            }
            if (BlockID != 0)
            {
                _configMgr.dbManager.DeleteBlock(BlockID);
            }
            _configMgr.Blocks.Remove(this);
            RaiseObjectDeleted(this);

            if (!parentDeviceDeleted)
            {
                _configMgr.DSPManager.Compile(false);
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Writes the bus channels held on the block's nodes (Node.XBusChannel) into its own
        /// parameters. The base keeps none, so it does nothing.
        /// </summary>
        internal virtual void SetXBusIndexValues()
        {
        }

        /// <summary>
        /// Drops the bus channel values stored in the block's parameters, so that routing can
        /// allocate again from channel 1. The values are stored but not sent.
        /// </summary>
        internal virtual void ReleaseXBusPPValues()
        {
            if (InputXBusChannelPP != null)
            {
                InputXBusChannelPP.setValue(0, false, true, true);
            }
            if (OutputXBusChannelPP != null)
            {
                OutputXBusChannelPP.setValue(0, false, true, true);
            }
        }

        /// <summary>
        /// Routes the block's cascade inputs again (XBusManager.routeXBusCascadeInput), after every
        /// branch route exists. The base has no cascade inputs, so it does nothing.
        /// </summary>
        internal virtual void RerouteXBusCascadeInputs()
        {
        }

        /// <summary>
        /// A stored block from its message, as the configuration is opened: a device's channel
        /// block finds its device and audio port by id.
        /// </summary>
        internal static Block LoadBlock(ConfigManager configMgr, MsgBlock blockMessage)
        {
            AudioPort audioPort = null;
            Device device = configMgr.FindDevice(blockMessage.deviceId);
            if (device != null && blockMessage.audioPortId >= 1 && blockMessage.audioPortId <= device.AudioPorts.Count)
            {
                audioPort = device.AudioPorts[(int)blockMessage.audioPortId - 1];
            }
            Block block = newBlock(configMgr, blockMessage, audioPort);
            configMgr.Blocks.Add(block);
            return block;
        }

        /// <summary>
        /// Makes the block of a device's audio port (BlockSimpleDeviceLink) at x, y.
        /// </summary>
        internal static Block CreateDeviceBlock(ConfigManager configMgr, AudioPort audioPort, double x, double y)
        {
            MsgBlock blockMessage = new MsgBlock();
            blockMessage.blockTypeId = BlockSimpleDeviceLink.BLOCK_TYPE_ID;
            blockMessage.deviceId = audioPort.ParentDevice.DeviceID;
            blockMessage.audioPortId = audioPort.AudioPortID;
            blockMessage.name = audioPort.ParentDevice.Name + " " + audioPort.Direction + " " + audioPort.Sequence;
            blockMessage.x = x;
            blockMessage.y = y;
            return createBlock(configMgr, blockMessage, audioPort);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Adds to groups a node group of one node of the NodeType; audioPort is the device
        /// channel the node stands for, or null. The node of a stored block takes the id its
        /// message holds for the group, or a new stored one.
        /// </summary>
        protected NodeGroup addNodeGroup(List<NodeGroup> groups, NodeType nodeType, AudioPort audioPort = null)
        {
            int sequence = _inputNodeGroups.Count + _outputNodeGroups.Count;
            NodeGroup group = new NodeGroup(this);
            uint nodeId = 0;
            if (BlockID != 0)
            {
                if (sequence < _blockMessage.nodeGroups.Count && _blockMessage.nodeGroups[sequence].nodes.Count > 0)
                {
                    nodeId = _blockMessage.nodeGroups[sequence].nodes[0].nodeId;
                }
                else
                {
                    nodeId = _configMgr.dbManager.CreateNode(BlockID, (uint)nodeType, (uint)sequence);
                }
            }
            Node node = new Node(group, nodeId, (uint)nodeType, audioPort);
            group.Add(node);
            groups.Add(group);
            if (nodeId != 0)
            {
                _configMgr.Nodes[nodeId] = node;
            }
            if (audioPort != null)
            {
                audioPort.LinkedNode = node;
            }
            return group;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Stores a block's new message (not the hidden passthru's), makes the block, adds it to
        /// the configuration's blocks and records its creation for undo.
        /// </summary>
        private static Block createBlock(ConfigManager configMgr, MsgBlock blockMessage, AudioPort audioPort)
        {
            if (blockMessage.blockTypeId != BlockHALXPassthruOutput.BLOCK_TYPE_ID)
            {
                configMgr.dbManager.CreateBlock(ref blockMessage);
            }
            Block block = newBlock(configMgr, blockMessage, audioPort);
            configMgr.Blocks.Add(block);
            if (block.BlockID != 0)
            {
                ArrayList messages = new ArrayList();
                messages.Add(blockMessage);
                configMgr.AddCompoundEntryToUndoStack(null, messages, UndoOperation.RecordCreated);
            }
            return block;
        }

        private static Block newBlock(ConfigManager configMgr, MsgBlock blockMessage, AudioPort audioPort)
        {
            switch (blockMessage.blockTypeId)
            {
                case BlockHALXPassthruOutput.BLOCK_TYPE_ID:
                    return new BlockHALXPassthruOutput(configMgr, blockMessage);
                case BlockSimpleDeviceLink.BLOCK_TYPE_ID:
                    if (audioPort == null)
                    {
                        throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "newBlock",
                            "no audio port for the device block " + blockMessage.blockId);
                    }
                    return new BlockSimpleDeviceLink(configMgr, blockMessage, audioPort, null);
                case BlockTagSource.BLOCK_TYPE_ID:
                    return new BlockTagSource(configMgr, blockMessage);
                case BlockTagDestination.BLOCK_TYPE_ID:
                    return new BlockTagDestination(configMgr, blockMessage);
                case BlockLabel.BLOCK_TYPE_ID:
                    return new BlockLabel(configMgr, blockMessage);
                default:
                    if (blockMessage.blockTypeId == BlockEXP3xZoneProcessor.BLOCK_TYPE_ID)
                    {
                        return new BlockEXP3xZoneProcessor(configMgr, blockMessage);
                    }
                    if (BaseRoomCombine.IsRoomCombine(blockMessage.blockTypeId))
                    {
                        return new BaseRoomCombine(configMgr, blockMessage);
                    }
                    return new BlockDSP(configMgr, blockMessage);
            }
        }

        /// <summary>
        /// Stores the message of a stored block; a copy or a hidden block stores nothing.
        /// </summary>
        private void store()
        {
            if (!_dataOnly && BlockID != 0)
            {
                _configMgr.dbManager.UpdateBlock(_blockMessage);
            }
        }
        #endregion
    }
}
