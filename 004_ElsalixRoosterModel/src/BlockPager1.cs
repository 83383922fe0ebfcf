/*
 * Represents one audio port as a composite pager block made of two child blocks: a simple device
 * link for input, then a paging source. The constructor's initialize step builds both children.
 * When the block comes from the GUI, each child's message is created through the database manager
 * and sent synchronously, and the two are joined by an internal wire. Otherwise the stored child
 * messages at positions 0 and 1 are deep-cloned. That fixed child order (input first, paging
 * source second) is what Paste and Delete index by. The outer block exposes the paging source's
 * output node and the input child's first input group, and forwards Station and Name to the paging
 * source.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Elsalix.common.messages;
using Elsalix.common.messages.ops;
using Elsalix.ElsalixFrame.Utilities;
using ProtoBuf;

namespace Elsalix.Rooster.Model
{
    [Serializable]
    public class BlockPager1 : Block, ISerializable, IPagingStationBlock, INotifyPropertyChanged
    {
        #region constants

        //----------------------------------------
        // constants
        //----------------------------------------

        private const string CLASSNAME = "BlockPager1";

        #endregion constants


        #region properties

        //----------------------------------------
        // properties
        //----------------------------------------

        private BlockSimpleDeviceLink _inputBlock;
        /// <summary>
        /// Second child block; it supplies ScenarioSelector, Station and the node used as this
        /// block's only output.
        /// </summary>
        private BlockPagingSource _pagingStationBlock;

        private DetectedDevice _detectedDevice;

        /// <summary>
        /// Set in initialize only for GUI-created blocks; otherwise Delete finds it by scanning the
        /// config's wires for the one feeding the paging source.
        /// </summary>
        private Wire _internalWire;

        #endregion properties

        #region methods

        //----------------------------------------
        // methods
        //----------------------------------------

        internal BlockPager1(ConfigManager configMgr, Elsalix.common.messages.model.Block msgBlock, AudioPort audioPort, bool fromGui)
            : base(configMgr, msgBlock, null)
        {
            // Add All Fields That Are To Get Deep Copied
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "BlockPager1 1", "Processing View Block Operation", "");
            // Must run before ScenarioSelector is read, because _pagingStationBlock is created
            // inside initialize.
            initialize(audioPort, fromGui);

            ScenarioSelector = _pagingStationBlock.ScenarioSelector;

            // A GUI-created pager is added to the baseline preset as a one-element block list; a
            // block rebuilt from a stored message is not added again.
            if (fromGui)
            {
                BlockList aBlocks = new BlockList();
                aBlocks.Add(this);
                _configMgr.PresetManager.BaselinePreset.addBlocks(aBlocks);
            }

            // Runs only after the children, node groups and preset registration are in place.
            finalize();
        }

        /// <summary>
        /// Restores through the base deserialization constructor only; no child blocks, wire or
        /// node groups are built here.
        /// </summary>
        public BlockPager1(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "BlockPager1 2", "Processing View Block Operation", "");
        }

        private void initialize(AudioPort audioPort, bool fromGui)
        {
            // The device is reached through the port's parent device and that device's parent
            // port.
            _detectedDevice = audioPort.ParentDevice.ParentPort.DetectedDevice;

            DeviceID = audioPort.ParentDevice.DeviceID;

            // Order matters: the input block is added first so it becomes ChildBlocks[0], and the
            // paging source becomes [1], matching children[0] and children[1] used when cloning
            // and pasting.
            createInputBlock(audioPort, fromGui);
            createPagingStationBlock(audioPort, fromGui);

            // The wire takes the paging source's first input node and the input block's first
            // output node, so audio from the port feeds the paging source; Delete matches on that
            // same input node.
            if (fromGui)
                _internalWire = new Wire(_configMgr, _pagingStationBlock.InputNodeGroups[0][0], _inputBlock.OutputNodeGroups[0][0]);

            NodeGroup aGroup;
            Node aNode;
            common.messages.model.NodeGroup msgGroup;

            // The outer output group holds exactly one node (minimum and maximum both 1), with
            // group id 0 and sequence 1.
            msgGroup = new common.messages.model.NodeGroup();
            msgGroup.maxGroupNodeCount = 1;
            msgGroup.minGroupNodeCount = 1;
            msgGroup.nodeGroupId = 0;
            msgGroup.nodeTypeID = 2;
            msgGroup.sequence = 1;
            aGroup = new NodeGroup(_configMgr, msgGroup, this);

            // The paging source's existing node object is added, not a copy, so the outer output
            // and the child's output are the same node.
            aNode = _pagingStationBlock.OutputNodeGroups[0][0];
            aGroup.Add(aNode);

            _outputNodeGroups.Add(aGroup);

            // The input child's first node group object is shared as this block's input group
            // rather than rebuilt.
            _inputNodeGroups.Add(ChildBlocks[0].InputNodeGroups[0]);
        }

        /// <summary>
        /// Only a block with the same BlockTypeID can be pasted here; any other type yields false.
        /// </summary>
        public override bool IsPasteCompatible(Block copy)
        {
            bool canPaste = false;

            if (copy.BlockTypeID == BlockTypeID)
                canPaste = true;

            return canPaste;
        }

        public override void Paste(Block copy)
        {
            Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "BlockPager1.Paste", "Processing View Block Operation", "BlockID = " + this.BlockID);
            // copy parameter values 
            copyInputParameters(copy.blockMessage.children[0]);
            // The source's children[0] goes to the input block and children[1] to the paging
            // source, so the copy must have at least two children in that order.
            copyPagingStationParameters(copy.blockMessage.children[1]);
            // no output block
        }

        public override void Delete(bool parentDeviceDeleted = false)
        {
            // Remove All Wires First.
            Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "Delete", "Processing View Block Operation", "BlockID = " + this.BlockID);
            // In data-only mode neither the wire nor the children are touched; only the base
            // deletion runs.
            if (!_dataOnly)
            {
                if (_internalWire == null)
                {
                    // The first wire whose input node is the paging source's first input node is
                    // taken.
                    foreach (Wire w in _configMgr.Wires)
                    {
                        if (w.InputNode == _pagingStationBlock.InputNodeGroups[0][0])
                        {
                            _internalWire = w;
                            break;
                        }
                    }
                }

                _internalWire.Delete();

                // Children are deleted after the internal wire, each receiving the caller's flag,
                // while the base call always gets false.
                foreach (Block aBlock in _childBlocks)
                    aBlock.Delete(parentDeviceDeleted);
            }

            base.Delete(false);
        }

        #endregion methods

        #region properties

        public DetectedDevice Hardware
        {
            get { return _detectedDevice; }
        }

        /// <summary>
        /// Assigned in initialize from the port's parent device.
        /// </summary>
        public override uint DeviceID { get; protected set; }

        #endregion properties

        // input block (simple device link) 

        private void createInputBlock(AudioPort audioPort, bool fromGui)
        {
            // The port's name becomes the input child's name.
            string inputName = audioPort.Name;
            Elsalix.common.messages.model.Block msgInBlock = null;

            // create input message block message
            if (fromGui)
            {
                // A new child record is created under this block's id for this port and sent
                // synchronously before the child object is built from it.
                msgInBlock = _configMgr.dbManager.CreateBlock(_blockMessage.blockId, 83, audioPort.AudioPortID, inputName);
                Envelope env = Block.getEnvelope(msgInBlock, _configMgr);
                _configMgr.adapter.SendSynchMsg(env);
            }
            else
            {
                // protobuf-net DeepClone gives the child its own message object instead of sharing
                // the stored children[0] instance.
                msgInBlock = Serializer.DeepClone<Elsalix.common.messages.model.Block>(_blockMessage.children[0]);
            }

            // create simple device link
            _inputBlock = new BlockSimpleDeviceLink(_configMgr, msgInBlock, audioPort, this);

            // add to child blocks
            _childBlocks.Add(_inputBlock);
        }

        private void createPagingStationBlock(AudioPort audioPort, bool fromGui)
        {
            // create paging station
            Elsalix.common.messages.model.Block msgBlock = null;

            if (fromGui)
            {
                // The paging source record is created with this pager's current Name.
                msgBlock = _configMgr.dbManager.CreateBlock(_blockMessage.blockId, 70, Name, 00u, 0d, 0d);
                Envelope env = Block.getEnvelope(msgBlock, _configMgr);
                _configMgr.adapter.SendSynchMsg(env);
            }
            else
            {
                msgBlock = Serializer.DeepClone<Elsalix.common.messages.model.Block>(_blockMessage.children[1]);
            }

            _pagingStationBlock = new BlockPagingSource(_configMgr, msgBlock, fromGui, false, this);

            // add to child blocks
            _childBlocks.Add(_pagingStationBlock);
        }

        /// <summary>
        /// Only parameter groups 0 and 1 are copied, matched by position, so the paging source must
        /// have at least as many groups and parameters in the same order as the copy.
        /// </summary>
        private void copyPagingStationParameters(Elsalix.common.messages.model.Block bCopy)
        {
            // copy from bCopy = (Elsalix.common.messages.model.Block) to 'this'

            bool offAtMin;

            // copy paging station (block[1] in block.pager1 shadow block.msg) parameters
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < bCopy.parameterGroups[i].parameters.Count; j++)
                {
                    // copy bCopy parameter
                    Elsalix.common.messages.model.Parameter pCopy = bCopy.parameterGroups[i].parameters[j];
                    // offAtMin is true for "1" or any casing of "true"; for example "True" gives
                    // true, while "0" or "yes" gives false.
                    offAtMin = (pCopy.offAtMin == "1" || (pCopy.offAtMin.ToLower() == "true")) ? true : false;

                    // NOTE: do not use parmGrp.setParaValue() as this causes a recursive crash (infinite loop) on the xUCB, and possibly other devices. Appears to be a COMM problem
                    _pagingStationBlock.ParameterGroups[i][j].setValue(pCopy.value, pCopy.min, pCopy.max, offAtMin, false, false, true);
                }
        }

        /// <summary>
        /// Same positional copy as for the paging source, applied to groups 0 and 1 of the input
        /// block.
        /// </summary>
        private void copyInputParameters(Elsalix.common.messages.model.Block bCopy)
        {
            // copy from bCopy = (Elsalix.common.messages.model.Block) to 'this'

            // add a for loop to date the input block parameters but not the output (usb or mic input) block which has no parameters
            bool offAtMin;

            // copy input (block[0]) block parameters 
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < bCopy.parameterGroups[i].parameters.Count; j++)
                {
                    // copy bCopy parameter
                    Elsalix.common.messages.model.Parameter pCopy = bCopy.parameterGroups[i].parameters[j];
                    offAtMin = (pCopy.offAtMin == "1" || (pCopy.offAtMin.ToLower() == "true")) ? true : false;

                    // NOTE: do not use parmGrp.setParaValue() as this causes a recursive crash (infinite loop) on the xUCB, and possibly other devices. Appears to be a COMM problem.
                    _inputBlock.ParameterGroups[i][j].setValue(pCopy.value, pCopy.min, pCopy.max, offAtMin, false, false, true);
                }
        }

        #region ISerializable

        //----------------------------------------
        // ISerializable methods
        //----------------------------------------
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // note that Type, Cloned, or any other SerializationInfo members
            // should never be set by the user code

            Elsalix.common.messages.model.Block aBlock = _configMgr.dbManager.ReadBlock(this._blockMessage);
            // The block is re-read from the database manager and stored under the key "message",
            // so serialization reflects the stored record rather than the in-memory message.
            info.AddValue("message", aBlock);
        }

        #endregion ISerializable

        #region IPagingStationBlock

        //----------------------------------------
        // IPagingStationBlock methods
        //----------------------------------------

        public override PagingStation Station
        {
            // Station lives on the paging source; both get and set pass straight through to it.
            get { return _pagingStationBlock.Station; }
            internal set { _pagingStationBlock.Station = value; }
        }

        #endregion IPagingStationBlock

        #region properties

        //----------------------------------------
        // properties
        //----------------------------------------

        public Parameter ScenarioSelector { get; private set; }

        #endregion

        public override string Name
        {
            get { return _blockMessage.name; }
            // Setting the same name does nothing. A new name is written directly in data-only mode
            // or through setName otherwise, and in both cases is then copied to the paging source,
            // so the two names stay equal.
            set
            {
                if (_blockMessage.name != value)
                {
                    if (_dataOnly)
                    {
                        _blockMessage.name = value;
                    }
                    else
                    {
                        this.setName(value);
                    }

                    _pagingStationBlock.Name = value;
                }
            }
        }
    }
}
