using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery
{
    /// <summary>
    /// Connection state carried in HostRecord.connectState. The wire carries the numbers, not the
    /// names, so an existing value must not change.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ConnectState")]
    public enum ConnectState
    {
        /// <summary>
        /// Also what HostRecord.connectState reads as while the field is absent.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NotConnected", Value = 0)]
        NotConnected = 0,
    }
}
