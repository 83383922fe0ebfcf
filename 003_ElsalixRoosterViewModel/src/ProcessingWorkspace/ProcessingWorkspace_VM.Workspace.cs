using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// The processing workspace of a configuration: a view model for each of its blocks, kept in
    /// step with the configuration's blocks, and the selection. Branches are made and pasted in
    /// ProcessingWorkspace_VM.cs.
    /// </summary>
    public partial class ProcessingWorkspace_VM : ViewModelBase
    {
        private readonly ConfigManager _configMgr;

        public ProcessingWorkspace_VM(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            SelectionManager = new SelectionManager();
            BlockVMs = new ObservableCollection<Block_VM>();
            foreach (Block block in configMgr.Blocks)
            {
                BlockVMs.Add(new Block_VM(block));
            }
            configMgr.Blocks.CollectionChanged += onBlocksChanged;
        }

        public SelectionManager SelectionManager { get; private set; }

        public ObservableCollection<Block_VM> BlockVMs { get; private set; }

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

        public override void Cleanup()
        {
            _configMgr.Blocks.CollectionChanged -= onBlocksChanged;
            SelectionManager.DeselectAll();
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
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (Block block in e.NewItems)
                {
                    BlockVMs.Add(new Block_VM(block));
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                SelectionManager.DeselectAll();
                BlockVMs.Clear();
                foreach (Block block in _configMgr.Blocks)
                {
                    BlockVMs.Add(new Block_VM(block));
                }
            }
        }
    }
}
