using System;
using System.Runtime.Serialization;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A label of the processing view: a name on the canvas, with no nodes, so it takes no part
    /// in the audio chain.
    /// </summary>
    [Serializable]
    public class BlockLabel : Block
    {
        #region Protected and Private Fields and Constants
        private const string CLASSNAME = "BlockLabel";
        internal const uint BLOCK_TYPE_ID = 1136;
        #endregion

        internal BlockLabel(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage, configMgr.ConfiguredHost)
        {
        }

        protected BlockLabel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
