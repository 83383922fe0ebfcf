using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A processing block and the blocks inside it; closing a device's windows closes the
    /// windows of its blocks and of their children.
    /// </summary>
    public class Block_VM : BaseProcessingItem_VM
    {
        public Block_VM(Block block)
        {
            Block = block;
            ChildBlockVMs = new ObservableCollection<Block_VM>();
        }

        public Block Block { get; private set; }

        /// <summary>
        /// The blocks inside this one; empty for a simple block.
        /// </summary>
        public ObservableCollection<Block_VM> ChildBlockVMs { get; private set; }

        public bool IsMatch(Block block)
        {
            return Block == block;
        }
    }
}
