/*
 * Protobuf contract for a page content record: a required unsigned id at tag 1 and four optional
 * fields, three strings and an int, each in a nullable backing field. Every optional field follows
 * one pattern. The getter turns null into an empty string or 0, a Specified flag reports whether a
 * value was set, and ShouldSerialize/Reset hooks let protobuf-net write only set fields and clear
 * them.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elsalix.common.messages.model
{
    [global::System.Serializable, ProtoContract(Name=@"PageContent")]
    public class PageContent : global::ProtoBuf.IExtensible
    {
        private uint _pageContentID;
        /// <summary>
        /// Required, so it is written even when 0. TwosComplement stores it as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pageContentID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pageContentID
        {
            get { return _pageContentID; }
            set { _pageContentID = value; }
        }
        private string _subdirectory;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"subdirectory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string subdirectory
        {
            // Yields an empty string when unset. subdirectorySpecified is the only way to tell an
            // unset field from one set to an empty string, and only the set one is written.
            get { return _subdirectory ?? ""; }
            set { _subdirectory = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool subdirectorySpecified
        {
            get { return _subdirectory != null; }
            // Setting true on an unset field stores an empty string, the getter's value. Setting
            // false drops any value to null, and repeating the current state does nothing.
            set { if (value == (_subdirectory == null)) _subdirectory = value ? this.subdirectory : (string)null; }
        }
        private bool ShouldSerializesubdirectory() { return this.subdirectorySpecified; }
        private void Resetsubdirectory() { this.subdirectorySpecified = false; }

        private string _filename;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"filename", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string filename
        {
            get { return _filename ?? ""; }
            set { _filename = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool filenameSpecified
        {
            get { return _filename != null; }
            set { if (value == (_filename == null)) _filename = value ? this.filename : (string)null; }
        }
        /// <summary>
        /// Called by protobuf-net by name to decide whether tag 3 is written.
        /// </summary>
        private bool ShouldSerializefilename() { return this.filenameSpecified; }
        private void Resetfilename() { this.filenameSpecified = false; }

        private string _originalFilename;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"originalFilename", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string originalFilename
        {
            get { return _originalFilename ?? ""; }
            set { _originalFilename = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool originalFilenameSpecified
        {
            get { return _originalFilename != null; }
            set { if (value == (_originalFilename == null)) _originalFilename = value ? this.originalFilename : (string)null; }
        }
        private bool ShouldSerializeoriginalFilename() { return this.originalFilenameSpecified; }
        private void ResetoriginalFilename() { this.originalFilenameSpecified = false; }

        private int? _pageContentType;
        /// <summary>
        /// Signed and varint-encoded, so a negative type value takes ten bytes on the wire while
        /// small positive ones take one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pageContentType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pageContentType
        {
            get { return _pageContentType ?? default(int); }
            set { _pageContentType = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pageContentTypeSpecified
        {
            get { return _pageContentType != null; }
            // Turning the flag on stores 0, since the getter yields 0 when unset.
            set { if (value == (_pageContentType == null)) _pageContentType = value ? this.pageContentType : (int?)null; }
        }
        private bool ShouldSerializepageContentType() { return this.pageContentTypeSpecified; }
        private void ResetpageContentType() { this.pageContentTypeSpecified = false; }

        /// <summary>
        /// Unknown tags read from the wire are kept here and written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
