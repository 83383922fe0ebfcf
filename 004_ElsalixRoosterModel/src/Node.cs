using System.Collections.Generic;

using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A connection point of a block, where branches start or end. It belongs to one node group of
    /// its block, and holds the IDs that routing gives it: the DSP node ID that the compiler
    /// routes by and, for an expansion-bus sink, the bus channel it receives.
    /// </summary>
    public class Node : ObservableObject
    {
        #region Fields
        private NodeGroup _parentNodeGroup;
        private uint _nodeID;
        private uint _nodeTypeID;
        private AudioPort _audioPort;
        private uint _dspNodeID;
        private int _xBusChannel;
        private List<Branch> _connectedWires = new List<Branch>();
        #endregion

        /// <summary>
        /// nodeID is the node's stored id (0 for a node of a block that is not stored).
        /// nodeTypeID is a NodeType number. audioPort is null for a node that stands for no
        /// channel of a device.
        /// </summary>
        internal Node(NodeGroup parentNodeGroup, uint nodeID, uint nodeTypeID, AudioPort audioPort) : base(true)
        {
            _parentNodeGroup = parentNodeGroup;
            _nodeID = nodeID;
            _nodeTypeID = nodeTypeID;
            _audioPort = audioPort;
        }

        #region Properties
        /// <summary>
        /// The block of the node group the node was made in.
        /// </summary>
        public Block ParentBlock
        {
            get { return _parentNodeGroup.ParentBlock; }
        }

        public uint NodeID
        {
            get { return _nodeID; }
        }

        /// <summary>
        /// Output for a node of one of its block's output groups, where branches start; Input
        /// for one of its input groups, where they end.
        /// </summary>
        public AudioDirection Direction
        {
            get { return ParentBlock.OutputNodeGroups.Contains(_parentNodeGroup) ? AudioDirection.Output : AudioDirection.Input; }
        }

        /// <summary>
        /// A NodeType number.
        /// </summary>
        public uint NodeTypeID
        {
            get { return _nodeTypeID; }
        }

        /// <summary>
        /// The device channel the node stands for; null for a node of a processing block.
        /// </summary>
        public AudioPort AudioPort
        {
            get { return _audioPort; }
        }

        /// <summary>
        /// The DSP node ID that the compiler routes by; 0 when none is set.
        /// </summary>
        public uint DspNodeID
        {
            get { return _dspNodeID; }
            internal set
            {
                _dspNodeID = value;
                RaisePropertyChanged("DspNodeID");
            }
        }

        /// <summary>
        /// The expansion-bus value held on the node for a block that keeps it on its nodes rather
        /// than in a peripheral parameter (see Block.SetXBusIndexValues); 0 when none.
        /// </summary>
        public int XBusChannel
        {
            get { return _xBusChannel; }
            internal set
            {
                _xBusChannel = value;
                RaisePropertyChanged("XBusChannel");
            }
        }

        /// <summary>
        /// The branches that start or end on this node. A branch that hangs from another branch
        /// is found through that branch's ChildBranches, not here.
        /// </summary>
        public List<Branch> ConnectedWires
        {
            get { return _connectedWires; }
        }
        #endregion
    }
}
