using System.Collections;

using Elsalix.ElsalixFrame.Utilities;

using MsgBlock = Elsalix.common.messages.model.Block;
using MsgBranch = Elsalix.common.messages.model.Branch;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The processing view of the configuration: its blocks and branches loaded with it, and the
    /// undo entries that their changes record.
    /// </summary>
    public partial class ConfigManager
    {
        /// <summary>
        /// Records a change of several records at once for undo: the messages of the records
        /// before (null for records just created) and after it.
        /// </summary>
        internal void AddCompoundEntryToUndoStack(ArrayList oldMessages, ArrayList newMessages, UndoOperation operation)
        {
            _undoStack.Push(new UndoStackItem(0, UndoObjectType.COMPOUND, oldMessages, newMessages, operation));
        }

        /// <summary>
        /// The block of the id; null when there is none.
        /// </summary>
        internal Block FindBlock(uint blockId)
        {
            foreach (Block block in _blocks)
            {
                if (block.BlockID == blockId)
                {
                    return block;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the stored blocks and branches, after the devices, and the bus channels routing
        /// had claimed; then compiles, so that the expansion-bus routes are made again from them.
        /// </summary>
        private void loadProcessing()
        {
            foreach (MsgBlock blockMessage in _dbManager.ReadBlocks())
            {
                Block.LoadBlock(this, blockMessage);
            }
            foreach (MsgBranch branchMessage in _dbManager.ReadBranches())
            {
                new Branch(this, branchMessage);
            }
            _xBusManager.Load(_dbManager.ReadXBusChannels());
            _dspManager.Compile();
        }
    }
}
