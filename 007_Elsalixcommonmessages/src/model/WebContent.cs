/*
 * A message describing one content item. It carries a required ID, an optional subdirectory, an
 * optional filename and an optional signed type code, all serialized by protobuf-net. For the
 * optional members, a null backing field means unset: the getters then return "" or 0, and the
 * ShouldSerialize methods keep such members off the wire.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WebContent")]
  public class WebContent : global::ProtoBuf.IExtensible {
    public WebContent() {}
    
    private uint _webContentID;
    /// <summary>
    /// Required, so the ID is written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"webContentID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webContentID {
      get { return _webContentID; }
      set { _webContentID = value; }
    }
    private string _subdirectory;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"subdirectory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string subdirectory {
      // Returns an empty string when unset. The path parts are only combined elsewhere, so an
      // empty value here says nothing about whether it was sent.
      get { return _subdirectory ?? ""; }
      set { _subdirectory = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool subdirectorySpecified {
      get { return _subdirectory != null; }
      set {
        // Setting true on an unset subdirectory stores the getter's empty string, so an explicit
        // empty value is then written. Setting false clears the field back to null.
        if (value == (_subdirectory == null))
          _subdirectory = value ? subdirectory : null;
      }
    }
    private bool ShouldSerializesubdirectory() { return subdirectorySpecified; }
    private void Resetsubdirectory() { subdirectorySpecified = false; }
  
    private string _filename;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"filename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string filename {
      get { return _filename ?? ""; }
      set { _filename = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool filenameSpecified {
      get { return _filename != null; }
      set {
        if (value == (_filename == null))
          _filename = value ? filename : null;
      }
    }
    private bool ShouldSerializefilename() { return filenameSpecified; }
    private void Resetfilename() { filenameSpecified = false; }
  
    /// <summary>
    /// Signed and TwosComplement-encoded, so a negative type value costs ten bytes as a varint. An
    /// unset type reads as 0.
    /// </summary>
    private int? _webContentType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"webContentType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int webContentType {
      get { return _webContentType ?? default(int); }
      set { _webContentType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool webContentTypeSpecified {
      get { return _webContentType != null; }
      set {
        if (value == (_webContentType == null))
          _webContentType = value ? webContentType : (int?)null;
      }
    }
    private bool ShouldSerializewebContentType() { return webContentTypeSpecified; }
    /// <summary>
    /// Goes through the Specified setter, so it clears only a value that is present.
    /// </summary>
    private void ResetwebContentType() { webContentTypeSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps unrecognised fields so they are preserved on a rewrite.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
