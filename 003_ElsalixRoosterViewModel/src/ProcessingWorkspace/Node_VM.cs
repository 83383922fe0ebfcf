using System.Collections.ObjectModel;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A node of a block, where branches start (an output) or end (an input). Inputs stand on
    /// the block's left edge and outputs on its right, one grid row each under the block's title.
    /// </summary>
    public class Node_VM : BaseProcessingItem_VM
    {
        public Node_VM(Node node, Block_VM blockVM, int row)
        {
            Node = node;
            BlockVM = blockVM;
            Row = row;
        }

        public Node Node { get; private set; }

        public Block_VM BlockVM { get; private set; }

        /// <summary>
        /// The node's row on its side of the block, from 0.
        /// </summary>
        public int Row { get; private set; }

        public CHANNEL_DIRECTION Direction
        {
            get { return Node.Direction == AudioDirection.Output ? CHANNEL_DIRECTION.OUTPUT : CHANNEL_DIRECTION.INPUT; }
        }

        /// <summary>
        /// Where the node's branches attach, in grid units.
        /// </summary>
        public double GridX
        {
            get { return BlockVM.Block.X + (Direction == CHANNEL_DIRECTION.OUTPUT ? Block_VM.WIDTH_GRIDUNITS - 1 : 0); }
        }

        public double GridY
        {
            get { return BlockVM.Block.Y + 1 + Row; }
        }

        public double NodeX_PU
        {
            get { return ProcessingUtil.GridUnitsToPixels(GridX); }
        }

        public double NodeY_PU
        {
            get { return ProcessingUtil.GridUnitsToPixels(GridY); }
        }

        /// <summary>
        /// An output feeds any number of branches; an input takes one.
        /// </summary>
        public bool IsAcceptingBranchConnections()
        {
            return Direction == CHANNEL_DIRECTION.OUTPUT || Node.ConnectedWires.Count == 0;
        }

        public bool IsAt(double gridX, double gridY)
        {
            return GridX == gridX && GridY == gridY;
        }
    }

    /// <summary>
    /// A group of a block's input or output nodes.
    /// </summary>
    public class NodeGroup_VM
    {
        public NodeGroup_VM(NodeGroup nodeGroup)
        {
            NodeGroup = nodeGroup;
            Nodes = new ObservableCollection<Node_VM>();
        }

        public NodeGroup NodeGroup { get; private set; }

        public ObservableCollection<Node_VM> Nodes { get; private set; }
    }

    /// <summary>
    /// A block's input or output side: its node groups.
    /// </summary>
    public class BlockNodes_VM
    {
        public BlockNodes_VM()
        {
            NodeGroups = new ObservableCollection<NodeGroup_VM>();
        }

        public ObservableCollection<NodeGroup_VM> NodeGroups { get; private set; }
    }
}
