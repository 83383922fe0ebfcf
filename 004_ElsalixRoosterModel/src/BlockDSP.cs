using System;
using System.Runtime.Serialization;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block of the host's DSP, as the processing palette places them (a level, a filter, a
    /// mixer, ...): one input node and one output node, on the configured host.
    /// </summary>
    [Serializable]
    public class BlockDSP : Block
    {
        #region Protected and Private Fields and Constants
        private const string CLASSNAME = "BlockDSP";
        #endregion

        internal BlockDSP(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage, configMgr.ConfiguredHost)
        {
            addNodeGroup(_inputNodeGroups, NodeType.InputPort);
            addNodeGroup(_outputNodeGroups, NodeType.OutputPort);
        }

        protected BlockDSP(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
