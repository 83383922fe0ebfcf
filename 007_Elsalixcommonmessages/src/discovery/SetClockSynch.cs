using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery
{
    /// <summary>
    /// Has no fields. Its presence in the envelope, with messageType SetClockSynch, is the whole
    /// request, so an instance must be assigned for it to appear on the wire.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"SetClockSynch")]
    public class SetClockSynch : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Lets fields added later by newer peers pass through unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
