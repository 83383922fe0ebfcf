using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// The processing workspace of a configuration: a view model for each of its blocks and
    /// branches, kept in step with the configuration's, and the selections. Branches are made
    /// and pasted in ProcessingWorkspace_VM.cs.
    /// </summary>
    public partial class ProcessingWorkspace_VM : ViewModelBase
    {
        private readonly ConfigManager _configManager;

        /// <summary>
        /// While set, the blocks and branches the Model adds are selected as they appear.
        /// </summary>
        private bool _addToSelectionOnItemAdd;

        public ProcessingWorkspace_VM(ConfigManager configMgr)
        {
            _configManager = configMgr;
            SelectionManager = new SelectionManager();
            IOSelectionManager = new SelectionManager();
            NavigationManagerVM = new NavigationManager_VM(Constants.NavigationConstants.Default_ProcessingWorkspaceBorderX, Constants.NavigationConstants.Default_ProcessingWorkspaceBorderY);
            NodeSelectionManager = new NodeSelectionManager();
            NodeTargetManager = new NodeTargetManager();
            NewBranchSources = new ObservableCollection<WiringItem_VM>();
            NewBranchTargets = new ObservableCollection<WiringItem_VM>();
            BlockVMs = new ObservableCollection<Block_VM>();
            BranchVMs = new ObservableCollection<Branch_VM>();
            foreach (Block block in configMgr.Blocks)
            {
                BlockVMs.Add(Block_VM.Create(block));
            }
            foreach (Branch branch in configMgr.Branches)
            {
                BranchVMs.Add(new Branch_VM(branch, this));
            }
            PresetsVM = new Presets.Presets_VM(configMgr.PresetManager);
            configMgr.Blocks.CollectionChanged += onBlocksChanged;
            configMgr.Branches.CollectionChanged += onBranchesChanged;
            updateRoomProcessorCount();
            HostProcessingPaletteVM = ProcessingVMManager.CreateProcessingPalette_HostProcessingVM(configMgr, this);
        }

        public SelectionManager SelectionManager { get; private set; }

        /// <summary>
        /// The palette's processing blocks, by category, for this workspace's configuration.
        /// </summary>
        public ProcessingPalette_HostProcessing_VM HostProcessingPaletteVM { get; private set; }

        /// <summary>
        /// Where the workspace is looked at (scale, offset, bird's-eye view).
        /// </summary>
        public NavigationManager_VM NavigationManagerVM { get; private set; }

        /// <summary>
        /// The audio ports selected on the processing palette.
        /// </summary>
        public SelectionManager IOSelectionManager { get; private set; }

        /// <summary>
        /// The View's grid that the workspace is drawn on (held as an object: the view model
        /// loads without WPF).
        /// </summary>
        public object ProcessingWorkspaceGrid { get; set; }

        public NodeSelectionManager NodeSelectionManager { get; private set; }

        public NodeTargetManager NodeTargetManager { get; private set; }

        /// <summary>
        /// The configuration's presets.
        /// </summary>
        public Presets.Presets_VM PresetsVM { get; private set; }

        public ObservableCollection<Block_VM> BlockVMs { get; private set; }

        public ObservableCollection<Branch_VM> BranchVMs { get; private set; }

        /// <summary>
        /// The view model of the block; null when none stands for it.
        /// </summary>
        public Block_VM FindBlockVM(Block block)
        {
            foreach (Block_VM blockVM in BlockVMs)
            {
                if (blockVM.IsMatch(block))
                {
                    return blockVM;
                }
            }
            return null;
        }

        /// <summary>
        /// The view model of the branch; null when none stands for it.
        /// </summary>
        public Branch_VM GetMatchingBranch(Branch branch)
        {
            foreach (Branch_VM branchVM in BranchVMs)
            {
                if (branchVM.IsMatch(branch))
                {
                    return branchVM;
                }
            }
            return null;
        }

        /// <summary>
        /// The node of the direction whose branches attach at the point (grid units); null when
        /// none stands there.
        /// </summary>
        public Node_VM FindNodeVMAt(double gridX, double gridY, CHANNEL_DIRECTION direction)
        {
            foreach (Block_VM blockVM in BlockVMs)
            {
                foreach (Node_VM nodeVM in blockVM.NodeVMs)
                {
                    if (nodeVM.Direction == direction && nodeVM.IsAt(gridX, gridY))
                    {
                        return nodeVM;
                    }
                }
            }
            return null;
        }

        public override void Cleanup()
        {
            _configManager.Blocks.CollectionChanged -= onBlocksChanged;
            _configManager.Branches.CollectionChanged -= onBranchesChanged;
            SelectionManager.DeselectAll();
            NodeSelectionManager.DeselectAll();
            PresetsVM.Cleanup();
            base.Cleanup();
        }

        private void onBlocksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Block block in e.OldItems)
                {
                    Block_VM blockVM = FindBlockVM(block);
                    if (blockVM != null)
                    {
                        SelectionManager.RemoveFromSelection(blockVM);
                        BlockVMs.Remove(blockVM);
                        blockVM.Cleanup();
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (Block block in e.NewItems)
                {
                    Block_VM blockVM = Block_VM.Create(block);
                    BlockVMs.Add(blockVM);
                    if (_addToSelectionOnItemAdd)
                    {
                        SelectionManager.AddToSelection(blockVM);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                SelectionManager.DeselectAll();
                BlockVMs.Clear();
                foreach (Block block in _configManager.Blocks)
                {
                    BlockVMs.Add(Block_VM.Create(block));
                }
            }
            updateRoomProcessorCount();
        }

        private void onBranchesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Branch branch in e.OldItems)
                {
                    Branch_VM branchVM = GetMatchingBranch(branch);
                    if (branchVM != null)
                    {
                        SelectionManager.RemoveFromSelection(branchVM);
                        BranchVMs.Remove(branchVM);
                        branchVM.Cleanup();
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (Branch branch in e.NewItems)
                {
                    Branch_VM branchVM = new Branch_VM(branch, this);
                    BranchVMs.Add(branchVM);
                    if (_addToSelectionOnItemAdd)
                    {
                        SelectionManager.AddToSelection(branchVM);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                SelectionManager.DeselectAll();
                BranchVMs.Clear();
                foreach (Branch branch in _configManager.Branches)
                {
                    BranchVMs.Add(new Branch_VM(branch, this));
                }
            }
        }
    }
}
