/*
 * Protobuf contract pairing two required signed ints, channel and direction, plus an extension
 * store for undeclared tags.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.model
{
    [global::System.Serializable, ProtoContract(Name=@"XBusChannel")]
    public class XBusChannel : global::ProtoBuf.IExtensible
    {
        private int _channel;
        /// <summary>
        /// Both fields are required, so each is written even when 0. As varints, negative values
        /// take ten bytes each.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int channel
        {
            get { return _channel; }
            set { _channel = value; }
        }
        private int _direction;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Created on demand to keep unknown tags across a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
