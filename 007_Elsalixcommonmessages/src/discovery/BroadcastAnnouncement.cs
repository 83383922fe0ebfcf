/*
 * Protobuf contract carrying one required string, mac, at tag 1, plus an extension store for
 * fields the class does not declare; HostDiscoveryMessage holds it in its tag 2 slot.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery
{
    [global::System.Serializable, ProtoContract(Name=@"BroadcastAnnouncement")]
    public class BroadcastAnnouncement : global::ProtoBuf.IExtensible
    {
        private string _mac;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mac", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        /// <summary>
        /// Lazily creates the store for unknown tags read from the wire, so they survive a read and
        /// rewrite.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
