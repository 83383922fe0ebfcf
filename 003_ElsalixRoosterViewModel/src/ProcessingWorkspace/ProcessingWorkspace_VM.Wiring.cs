using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Constants;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// The processing workspace's wiring state, the palette's blocks dropped or added onto it,
    /// and its clipboard: what ProcessingWorkspace_VM.cs's branching and pasting stand on.
    /// </summary>
    public partial class ProcessingWorkspace_VM : IDropTarget
    {
        #region Fields
        /// <summary>
        /// How many sets of branches the current drag has made (a shift release may make more).
        /// </summary>
        private int _numberOfBranchSetsCreated;
        private int _totalConfigRoomProcessorCount;
        private bool _isInWireMode;
        private bool _isUnderRoomProcessorLimit = true;
        private Rect _pastedArea;
        #endregion

        #region Wiring state
        public Node_VM WiringStartNode { get; private set; }

        public CHANNEL_DIRECTION WiringStartDirection { get; private set; }

        /// <summary>
        /// Where the drawn branches start, in pixels.
        /// </summary>
        public Point WiringStartPoint { get; private set; }

        public ObservableCollection<WiringItem_VM> NewBranchSources { get; private set; }

        public ObservableCollection<WiringItem_VM> NewBranchTargets { get; private set; }

        public bool IsInWireMode
        {
            get { return _isInWireMode; }
            set
            {
                _isInWireMode = value;
                RaisePropertyChanged("IsInWireMode");
            }
        }

        private double _gridUnits_Half
        {
            get { return ProcessingUtil.GetGridUnits_Half(); }
        }

        /// <summary>
        /// What a branch started from the node may end on: a node of the other direction, on
        /// another block.
        /// </summary>
        public WiringSearchCriteria GetSearchCriteria_NewBranch(Node_VM nodeVM)
        {
            return new WiringSearchCriteria()
            {
                TargetDirection = nodeVM.Direction == CHANNEL_DIRECTION.OUTPUT ? CHANNEL_DIRECTION.INPUT : CHANNEL_DIRECTION.OUTPUT,
                ExcludedBlockVM = nodeVM.BlockVM
            };
        }

        /// <summary>
        /// A branch drawn on from the end of a branch ends on an input; from its start, on an
        /// output.
        /// </summary>
        public WiringSearchCriteria GetSearchCriteria_NewBranch(Vertex_VM vertexVM)
        {
            return new WiringSearchCriteria()
            {
                TargetDirection = vertexVM.Position == VERTEX_POSITION.START ? CHANNEL_DIRECTION.OUTPUT : CHANNEL_DIRECTION.INPUT
            };
        }

        /// <summary>
        /// The wire drawn so far reaches the branches being drawn: points_PU are where it bends
        /// and, last, where it ends (pixels). Each source's branch runs from its node or vertex
        /// through them, a grid row lower for each source after the first (combined, all end at
        /// the first one's end); its target is the node it ends on, when that is of the searched
        /// direction, on another block, and takes a branch. True when the first source has one.
        /// </summary>
        public bool SetBranchPoints(IList<Point> points_PU, bool combineEndPoints)
        {
            for (int index = 0; index < NewBranchSources.Count; index++)
            {
                WiringItem_VM sourceWiringItemVM = NewBranchSources[index];
                sourceWiringItemVM.BranchPoints.Clear();
                sourceWiringItemVM.BranchPoints.Add(sourceWiringItemVM.NodeVM != null ? new Point(sourceWiringItemVM.NodeVM.GridX, sourceWiringItemVM.NodeVM.GridY)
                    : new Point(sourceWiringItemVM.VertexVM.Vertex.X, sourceWiringItemVM.VertexVM.Vertex.Y));
                for (int point = 0; point < points_PU.Count; point++)
                {
                    int row = combineEndPoints && point == points_PU.Count - 1 ? 0 : index;
                    sourceWiringItemVM.BranchPoints.Add(new Point(points_PU[point].X.PixelsToGridUnits_Floor(), points_PU[point].Y.PixelsToGridUnits_Floor() + row));
                }
                Point end = sourceWiringItemVM.BranchPoints[sourceWiringItemVM.BranchPoints.Count - 1];
                Node_VM nodeVM = FindNodeVMAt(end.X, end.Y, sourceWiringItemVM.SearchCriteria.TargetDirection);
                NewBranchTargets[index].NodeVM = nodeVM != null && nodeVM.BlockVM != sourceWiringItemVM.SearchCriteria.ExcludedBlockVM
                    && nodeVM.IsAcceptingBranchConnections() ? nodeVM : null;
            }
            return NewBranchTargets.Count > 0 && NewBranchTargets[0].NodeVM != null;
        }

        /// <summary>
        /// Draws a branch on from a branch's vertex: it hangs from that branch and ends on the
        /// target's node, if any, or where its points end.
        /// </summary>
        public Branch CreateNewBranch_FromVertex(WiringItem_VM sourceWiringItemVM, WiringItem_VM targetWiringItemVM, bool recheckTargetTerminal = false)
        {
            Branch newBranch = null;
            if (sourceWiringItemVM.VertexVM != null)
            {
                Branch parentBranch = sourceWiringItemVM.VertexVM.BranchVM.Branch;
                Node targetNode = (targetWiringItemVM.NodeVM != null ? targetWiringItemVM.NodeVM.Node : null);
                PresentationHelper.ShowBusyCursor(() =>
                {
                    newBranch = new Branch(_configManager, parentBranch, targetNode, null, sourceWiringItemVM.BranchPoints);
                    if (targetNode == null)
                    {
                        CheckWireTargetForSegmentOrVertexConnection(sourceWiringItemVM.SearchCriteria, targetWiringItemVM, newBranch, recheckTargetTerminal);
                    }
                });
            }
            return newBranch;
        }

        /// <summary>
        /// A drawn branch that ended off a node is joined to a node of the searched direction
        /// that stands at its last point; the target then carries that node, so the following
        /// branches of the set (recheckTargetTerminal) end on it too.
        /// </summary>
        public void CheckWireTargetForSegmentOrVertexConnection(WiringSearchCriteria searchCriteria, WiringItem_VM targetWiringItemVM, Branch newBranch,
            bool recheckTargetTerminal)
        {
            if (newBranch == null || newBranch.Vertices.Count == 0 || searchCriteria == null)
            {
                return;
            }
            Node_VM nodeVM = targetWiringItemVM.NodeVM;
            if (nodeVM == null || recheckTargetTerminal)
            {
                Vertex last = newBranch.Vertices[newBranch.Vertices.Count - 1];
                nodeVM = FindNodeVMAt(last.X, last.Y, searchCriteria.TargetDirection);
            }
            if (nodeVM != null && nodeVM.BlockVM != searchCriteria.ExcludedBlockVM && nodeVM.IsAcceptingBranchConnections() &&
                newBranch.ConnectNode(nodeVM.Node))
            {
                targetWiringItemVM.NodeVM = nodeVM;
            }
        }
        #endregion

        #region Block properties
        private RelayCommand<BaseProperty_VM> _showBlockProperties;

        /// <summary>
        /// Opens the window of a block's property view model.
        /// </summary>
        public ICommand ShowBlockProperties
        {
            get
            {
                return _showBlockProperties ?? (_showBlockProperties = new RelayCommand<BaseProperty_VM>(propertyVM =>
                    VMLocator.MainStatic.PropertyWinMessenger.Send(new MessagingPayload { DataContext = propertyVM }, "Show Block Properties"),
                    propertyVM => propertyVM != null));
            }
        }
        #endregion

        #region Palette
        /// <summary>
        /// Adds the palette's block to the workspace, below the blocks there.
        /// </summary>
        public Block AddHostProcessingBlock(ProcessingPalette_HostProcessing_Block_VM paletteBlockVM)
        {
            double y = BlockVMs.Count == 0 ? 0 : BlockVMs.Max(blockVM => blockVM.Block.Y) + 8;
            return AddHostProcessingBlock(paletteBlockVM, new Point(0, ProcessingUtil.GridUnitsToPixels(y)));
        }

        /// <summary>
        /// Adds the palette's block at the point (pixels, kept on the canvas), selected, when the
        /// palette has it enabled; null when it is not.
        /// </summary>
        public Block AddHostProcessingBlock(ProcessingPalette_HostProcessing_Block_VM paletteBlockVM, Point point)
        {
            if (paletteBlockVM == null || !paletteBlockVM.IsEnabled)
            {
                return null;
            }
            try
            {
                _addToSelectionOnItemAdd = true;
                SelectionManager.DeselectAll();
                return Block.CreateBlock(_configManager, Model_IDConverters.GetBlockTypeIdFromBlockType(paletteBlockVM.Type),
                    Math.Min(point.X, UIConstants.MAX_CANVAS_X_POS).PixelsToGridUnits_Floor(), Math.Min(point.Y, UIConstants.MAX_CANVAS_Y_POS).PixelsToGridUnits_Floor(),
                    paletteBlockVM.Name);
            }
            finally
            {
                _addToSelectionOnItemAdd = false;
            }
        }
        #endregion

        #region Room processors
        /// <summary>
        /// True while the room combine blocks take fewer room processors than the HAL has.
        /// </summary>
        public bool IsUnderRoomProcessorLimit
        {
            get { return _isUnderRoomProcessorLimit; }
            private set
            {
                if (value != _isUnderRoomProcessorLimit)
                {
                    _isUnderRoomProcessorLimit = value;
                    RaisePropertyChanged("IsUnderRoomProcessorLimit");
                }
            }
        }

        private void updateRoomProcessorCount()
        {
            _totalConfigRoomProcessorCount = _configManager.Blocks.OfType<BaseRoomCombine>().Sum(block => block.RoomProcessorCount);
            IsUnderRoomProcessorLimit = _totalConfigRoomProcessorCount < UIConstants.MAX_ROOMPROCESSORBLOCKS;
        }
        #endregion

        #region Clipboard
        /// <summary>
        /// The area (pixels) where the last paste put its items, for the view to scroll to.
        /// </summary>
        public Rect PastedArea
        {
            get { return _pastedArea; }
            private set
            {
                _pastedArea = value;
                RaisePropertyChanged("PastedArea");
            }
        }

        /// <summary>
        /// The selected blocks and branches as the clipboard holds them: one block or one
        /// branch alone, or several as items; null when nothing is selected. Their area is
        /// measured in grid units, blocks being 8 high.
        /// </summary>
        public ProcessingClipData CreateClipData()
        {
            List<Block_VM> blockVMs = SelectionManager.CurrentSelection.OfType<Block_VM>().ToList();
            List<Branch_VM> branchVMs = SelectionManager.CurrentSelection.OfType<Branch_VM>().ToList();
            if (blockVMs.Count + branchVMs.Count == 0)
            {
                return null;
            }
            List<Point> corners = new List<Point>();
            foreach (Block_VM blockVM in blockVMs)
            {
                corners.Add(new Point(blockVM.Block.X, blockVM.Block.Y));
                corners.Add(new Point(blockVM.Block.X + Block_VM.WIDTH_GRIDUNITS, blockVM.Block.Y + 8));
            }
            foreach (Branch_VM branchVM in branchVMs)
            {
                corners.AddRange(branchVM.Branch.Vertices.Select(vertex => new Point(vertex.X, vertex.Y)));
            }
            ProcessingClipData clipData = new ProcessingClipData();
            clipData.LeftEdge_GridUnits = corners.Min(point => point.X);
            clipData.TopEdge_GridUnits = corners.Min(point => point.Y);
            clipData.TopEdge_GridUnits_Original = clipData.TopEdge_GridUnits;
            clipData.Width_GridUnits = corners.Max(point => point.X) - clipData.LeftEdge_GridUnits;
            clipData.Height_GridUnits = corners.Max(point => point.Y) - clipData.TopEdge_GridUnits;
            if (blockVMs.Count == 1 && branchVMs.Count == 0)
            {
                clipData.Format = DataConstants.GetDataFormat_Clip_Processing_Block();
                clipData.Data = blockVMs[0].Block;
                clipData.X_Original = blockVMs[0].Block.X;
                clipData.Y_Original = blockVMs[0].Block.Y;
                clipData.IsBlockInBlock = blockVMs[0].Block.ParentBlock != null;
            }
            else if (blockVMs.Count == 0 && branchVMs.Count == 1)
            {
                clipData.Format = DataConstants.GetDataFormat_Clip_Processing_Branch();
                clipData.Data = branchVMs[0].Branch;
            }
            else
            {
                clipData.Format = DataConstants.GetDataFormat_Clip_Processing_Multiple();
                ArrayList items = new ArrayList();
                foreach (Block_VM blockVM in blockVMs)
                {
                    items.Add(new ProcessingClipItem() { Data = blockVM.Block, X_Original = blockVM.Block.X, Y_Original = blockVM.Block.Y });
                }
                foreach (Branch_VM branchVM in branchVMs)
                {
                    ProcessingClipItem item = new ProcessingClipItem() { Data = branchVM.Branch };
                    item.branchVertices_Original.AddRange(branchVM.Branch.Vertices.Select(vertex => new Point(vertex.X, vertex.Y)));
                    items.Add(item);
                }
                clipData.Data = items;
            }
            return clipData;
        }

        /// <summary>
        /// Copies the selected blocks and branches to the clipboard, under their format; the
        /// clipboard keeps copies of them (their messages), which the pastes use.
        /// </summary>
        public void Copy()
        {
            ProcessingClipData clipData = CreateClipData();
            if (clipData != null)
            {
                Clipboard.SetData(clipData.Format, clipData);
            }
        }

        private ProcessingClipData getClipboardData(string format)
        {
            return Clipboard.GetData(format) as ProcessingClipData;
        }

        /// <summary>
        /// Tells the view the area of the pasted items: the copied area, offset as pasted.
        /// </summary>
        private void ensurePasteItemVisibility(ProcessingClipData clipData, double pastingOffset)
        {
            PastedArea = new Rect(ProcessingUtil.GridUnitsToPixels(clipData.LeftEdge_GridUnits), ProcessingUtil.GridUnitsToPixels(clipData.TopEdge_GridUnits + pastingOffset),
                ProcessingUtil.GridUnitsToPixels(clipData.Width_GridUnits), ProcessingUtil.GridUnitsToPixels(clipData.Height_GridUnits));
        }
        #endregion

        #region IDropTarget
        public void DragOver(DropTargetInfo dropInfo)
        {
            ProcessingPalette_HostProcessing_Block_VM paletteBlockVM = dropInfo.Data as ProcessingPalette_HostProcessing_Block_VM;
            if (dropInfo.DragSourceInfo != null)
            {
                dropInfo.DragSourceInfo.Operation = paletteBlockVM != null && paletteBlockVM.IsEnabled ? DragDropOp.Copy : DragDropOp.None;
            }
        }

        public void DragLeave(DropTargetInfo dropInfo)
        {
        }

        /// <summary>
        /// A block of the palette dropped on the workspace is added where it is dropped.
        /// </summary>
        public void Drop(DropTargetInfo dropInfo)
        {
            ProcessingPalette_HostProcessing_Block_VM paletteBlockVM = dropInfo.Data as ProcessingPalette_HostProcessing_Block_VM;
            if (paletteBlockVM != null)
            {
                AddHostProcessingBlock(paletteBlockVM, dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget));
            }
        }
        #endregion
    }
}
