using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A receiving end of a tag: the audio wired to the tag's source comes out of its one output
    /// node (NodeType.TagDestinationOutput).
    /// </summary>
    public class BlockTagDestination : Block
    {
        #region Protected and Private Fields and Constants
        private const string CLASSNAME = "BlockTagDestination";
        internal const uint BLOCK_TYPE_ID = 1138;
        #endregion

        internal BlockTagDestination(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage, configMgr.ConfiguredHost)
        {
            addNodeGroup(_outputNodeGroups, NodeType.TagDestinationOutput);
        }
    }
}
