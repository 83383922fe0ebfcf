using System.Collections.Generic;
using System.Reflection;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block of the processing view: a unit of processing, or a channel of a device, whose input
    /// and output node groups branches join. The kinds that carry audio over the expansion bus
    /// override the XBus members; the base takes no part in the bus.
    /// </summary>
    public abstract class Block : ObservableRenamable
    {
        #region Protected and Private Fields and Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Block";
        protected ConfigManager _configMgr;
        protected List<NodeGroup> _inputNodeGroups = new List<NodeGroup>();
        protected List<NodeGroup> _outputNodeGroups = new List<NodeGroup>();
        private uint _blockTypeID;
        private ObservableRenamable _parentDevice;
        private string _name;
        private double _x;
        private double _y;
        #endregion

        /// <summary>
        /// x and y are the block's place on the processing canvas.
        /// </summary>
        protected Block(ConfigManager configMgr, uint blockTypeID, ObservableRenamable parentDevice, double x, double y, string name)
            : base(true)
        {
            _configMgr = configMgr;
            _blockTypeID = blockTypeID;
            _parentDevice = parentDevice;
            _x = x;
            _y = y;
            _name = name;
        }

        #region Public Properties
        public uint BlockTypeID
        {
            get { return _blockTypeID; }
        }

        /// <summary>
        /// The device the block belongs to: the configured host for a processing block.
        /// </summary>
        public ObservableRenamable ParentDevice
        {
            get { return _parentDevice; }
        }

        public override string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public double X
        {
            get { return _x; }
        }

        public double Y
        {
            get { return _y; }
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
        /// Makes a block of the type at x, y and adds it to the configuration's blocks. A type that
        /// no block class stands for throws.
        /// </summary>
        public static Block CreateBlock(ConfigManager configMgr, uint blockTypeID, double x, double y, string name)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Processing View Block Operation",
                "BlockTypeID = " + blockTypeID);
            Block block;
            switch (blockTypeID)
            {
                case BlockHALXPassthruOutput.BLOCK_TYPE_ID:
                    block = new BlockHALXPassthruOutput(configMgr, x, y, name);
                    break;
                default:
                    throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name,
                        "no block class for BlockTypeID " + blockTypeID);
            }
            configMgr.Blocks.Add(block);
            return block;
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
                "BlockTypeID = " + _blockTypeID);
            List<NodeGroup> groups = new List<NodeGroup>(_inputNodeGroups);
            groups.AddRange(_outputNodeGroups);
            foreach (NodeGroup group in groups)
            {
                foreach (Node node in group)
                {
                    // Backwards, because each delete removes the branch from this list.
                    for (int ii = node.ConnectedWires.Count - 1; ii >= 0; ii--)
                    {
                        node.ConnectedWires[ii].delete(true);
                    }
                }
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
        #endregion

        #region Protected Methods
        /// <summary>
        /// Adds to groups a node group of one node of the NodeType, for no device channel.
        /// </summary>
        protected NodeGroup addNodeGroup(List<NodeGroup> groups, NodeType nodeType)
        {
            NodeGroup group = new NodeGroup(this);
            group.Add(new Node(group, (uint)nodeType, null));
            groups.Add(group);
            return group;
        }
        #endregion
    }
}
