using System.Collections.Generic;
using System.Collections.ObjectModel;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A processing block and the blocks inside it; closing a device's windows closes the
    /// windows of its blocks and of their children. Its nodes stand on its left (inputs) and
    /// right (outputs) edges.
    /// </summary>
    public class Block_VM : BaseProcessingItem_VM
    {
        /// <summary>
        /// A block's width on the canvas, in grid units.
        /// </summary>
        public const int WIDTH_GRIDUNITS = 16;

        private readonly PropertyObserver<Block> _observer;

        public Block_VM(Block block)
        {
            Block = block;
            ChildBlockVMs = new ObservableCollection<Block_VM>();
            Type = Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID);
            Input = createNodes(block.InputNodeGroups);
            Output = createNodes(block.OutputNodeGroups);
            _observer = new PropertyObserver<Block>(block)
                .RegisterHandler(n => n.X, n => RaisePropertyChanged("X_PU"))
                .RegisterHandler(n => n.Y, n => RaisePropertyChanged("Y_PU"));
        }

        /// <summary>
        /// The view model of the block's kind.
        /// </summary>
        public static Block_VM Create(Block block)
        {
            switch (Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID))
            {
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR:
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_MM:
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF:
                    return new RoomCombineBlock_VM(block);
                case BLOCK_TYPE.LABEL:
                    return new LabelBlock_VM(block);
                case BLOCK_TYPE.WIRE_TAG_SOURCE:
                    return new WireTagSourceBlock_VM(block);
                case BLOCK_TYPE.WIRE_TAG_DESTINATION:
                    return new WireTagDestinationBlock_VM(block);
                default:
                    Block_VM blockVM = new Block_VM(block);
                    // A device channel's block opens the window of its channel's parameters.
                    if (block is BlockSimpleDeviceLink && block.XBusOutput)
                    {
                        blockVM.PropertyVM = new HalAnalogOutputProperty_VM(blockVM);
                    }
                    else if (block is BlockSimpleDeviceLink && block.XBusInput)
                    {
                        blockVM.PropertyVM = new RadMicInputProperty_VM(blockVM);
                    }
                    return blockVM;
            }
        }

        public Block Block { get; private set; }

        public BLOCK_TYPE Type { get; private set; }

        /// <summary>
        /// The blocks inside this one; empty for a simple block.
        /// </summary>
        public ObservableCollection<Block_VM> ChildBlockVMs { get; private set; }

        public BlockNodes_VM Input { get; private set; }

        public BlockNodes_VM Output { get; private set; }

        /// <summary>
        /// The view model of the block's property window, once one is made for it.
        /// </summary>
        public Windows.Property.BaseProperty_VM PropertyVM { get; set; }

        public bool PropertyVMExists
        {
            get { return PropertyVM != null; }
        }

        public double X_PU
        {
            get { return ProcessingUtil.GridUnitsToPixels(Block.X); }
        }

        public double Y_PU
        {
            get { return ProcessingUtil.GridUnitsToPixels(Block.Y); }
        }

        public bool IsMatch(Block block)
        {
            return Block == block;
        }

        /// <summary>
        /// The view models of the block's nodes, inputs and outputs.
        /// </summary>
        public IEnumerable<Node_VM> NodeVMs
        {
            get
            {
                foreach (BlockNodes_VM side in new[] { Input, Output })
                {
                    foreach (NodeGroup_VM group in side.NodeGroups)
                    {
                        foreach (Node_VM nodeVM in group.Nodes)
                        {
                            yield return nodeVM;
                        }
                    }
                }
            }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.X).UnregisterHandler(n => n.Y);
            if (PropertyVM != null)
            {
                PropertyVM.Cleanup();
            }
            base.Cleanup();
        }

        private BlockNodes_VM createNodes(List<NodeGroup> nodeGroups)
        {
            BlockNodes_VM side = new BlockNodes_VM();
            int row = 0;
            foreach (NodeGroup nodeGroup in nodeGroups)
            {
                NodeGroup_VM groupVM = new NodeGroup_VM(nodeGroup);
                foreach (Node node in nodeGroup)
                {
                    groupVM.Nodes.Add(new Node_VM(node, this, row++));
                }
                side.NodeGroups.Add(groupVM);
            }
            return side;
        }
    }
}
