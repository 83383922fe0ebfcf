/*
 * Protobuf contract for a user record: a required unsigned userID, three optional strings, an
 * optional defaultPageID and a repeated list of page ids. Optional scalars use nullable backing
 * fields whose getters return an empty string or 0. Specified flags and ShouldSerialize/Reset
 * hooks make sure only set values are written. The list is created once and exposed without a
 * setter, so callers and the deserializer fill the same instance.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elsalix.common.messages.model
{
    [global::System.Serializable, ProtoContract(Name=@"User")]
    public class User : global::ProtoBuf.IExtensible
    {
        private uint _userID;
        /// <summary>
        /// Always written, including 0, because IsRequired is set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint userID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        private string _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name ?? ""; }
            set { _name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified
        {
            get { return _name != null; }
            // Only a change of state acts: true on null stores an empty string, and false on a
            // value clears it to null.
            set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
        }
        private bool ShouldSerializename() { return this.nameSpecified; }
        private void Resetname() { this.nameSpecified = false; }

        private string _code;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string code
        {
            get { return _code ?? ""; }
            set { _code = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool codeSpecified
        {
            get { return _code != null; }
            set { if (value == (_code == null)) _code = value ? this.code : (string)null; }
        }
        private bool ShouldSerializecode() { return this.codeSpecified; }
        private void Resetcode() { this.codeSpecified = false; }

        private string _sql;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sql
        {
            get { return _sql ?? ""; }
            set { _sql = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sqlSpecified
        {
            get { return _sql != null; }
            set { if (value == (_sql == null)) _sql = value ? this.sql : (string)null; }
        }
        private bool ShouldSerializesql() { return this.sqlSpecified; }
        private void Resetsql() { this.sqlSpecified = false; }

        /// <summary>
        /// Nullable so that an unset default page differs from page 0. defaultPageID alone returns
        /// 0 for both.
        /// </summary>
        private uint? _defaultPageID;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"defaultPageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint defaultPageID
        {
            get { return _defaultPageID ?? default(uint); }
            set { _defaultPageID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool defaultPageIDSpecified
        {
            get { return _defaultPageID != null; }
            // Example: with defaultPageID unset, setting defaultPageIDSpecified = true stores 0
            // and causes tag 5 to be written as 0.
            set { if (value == (_defaultPageID == null)) _defaultPageID = value ? this.defaultPageID : (uint?)null; }
        }
        private bool ShouldSerializedefaultPageID() { return this.defaultPageIDSpecified; }
        private void ResetdefaultPageID() { this.defaultPageIDSpecified = false; }

        /// <summary>
        /// Readonly and never null. An empty list writes nothing for tag 6.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _pageIDs = new global::System.Collections.Generic.List<uint>();
        /// <summary>
        /// Without IsPacked, each id is written as its own tag-6 varint. Order and duplicates are
        /// kept, and reading appends to whatever the list already holds.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name=@"pageIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> pageIDs
        {
            get { return _pageIDs; }
        }

        /// <summary>
        /// Stores tags this class does not declare so they survive a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
