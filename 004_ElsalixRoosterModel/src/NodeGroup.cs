using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The nodes of one group of a block's inputs or outputs, in order.
    /// </summary>
    public class NodeGroup : ElsalixObservableCollection<Node>
    {
        private Block _parentBlock;

        internal NodeGroup(Block parentBlock)
        {
            _parentBlock = parentBlock;
        }

        public Block ParentBlock
        {
            get { return _parentBlock; }
        }
    }
}
