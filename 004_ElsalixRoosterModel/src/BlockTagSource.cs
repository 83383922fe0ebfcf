using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The sending end of a tag: audio wired to its one input node (NodeType.PlaceHolder) comes
    /// out of every tag destination in targets, without a branch drawn between them.
    /// </summary>
    public class BlockTagSource : Block
    {
        #region Protected and Private Fields and Constants
        private const string CLASSNAME = "BlockTagSource";
        internal const uint BLOCK_TYPE_ID = 1137;
        private BlockList _targets = new BlockList();
        #endregion

        internal BlockTagSource(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage, configMgr.ConfiguredHost)
        {
            addNodeGroup(_inputNodeGroups, NodeType.PlaceHolder);
        }

        #region Internal Properties
        /// <summary>
        /// The BlockTagDestination blocks of this tag.
        /// </summary>
        internal BlockList targets
        {
            get { return _targets; }
        }
        #endregion
    }
}
