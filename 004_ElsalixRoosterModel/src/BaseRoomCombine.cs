using System;
using System.Runtime.Serialization;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A room combine block of the host's DSP: it takes room processors of the HAL, one for
    /// each of its rooms.
    /// </summary>
    [Serializable]
    public class BaseRoomCombine : BlockDSP
    {
        /// <summary>
        /// The rooms a new room combine block starts with.
        /// </summary>
        internal const int DEFAULT_ROOM_COUNT = 3;

        internal BaseRoomCombine(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage)
        {
        }

        protected BaseRoomCombine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public int RoomProcessorCount
        {
            get { return DEFAULT_ROOM_COUNT; }
        }

        internal static bool IsRoomCombine(uint blockTypeID)
        {
            return blockTypeID == ConfigManager.ROOM_COMBINE_PROCESSOR_BLOCK_TYPE_ID || blockTypeID == ConfigManager.ROOM_COMBINE_PROCESSOR_MM_BLOCK_TYPE_ID ||
                blockTypeID == ConfigManager.ROOM_COMBINE_PROCESSOR_CONF_BLOCK_TYPE_ID;
        }
    }
}
