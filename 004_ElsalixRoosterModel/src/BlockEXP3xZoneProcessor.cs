using System;
using System.Runtime.Serialization;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The zone processor of an EXP3X zone: a block inside the zone's block, whose device is
    /// that of the zone.
    /// </summary>
    [Serializable]
    public class BlockEXP3xZoneProcessor : BlockDSP
    {
        /// <summary>
        /// Its type, in the designer's numbering of block types (ConfigManager's block type ids).
        /// </summary>
        internal const uint BLOCK_TYPE_ID = 1010;

        internal BlockEXP3xZoneProcessor(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage)
        {
        }

        protected BlockEXP3xZoneProcessor(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
