/*
 * A message for one element, keyed by a required ID. It carries an optional type ID, a repeated
 * list of WebElementProperty messages, an optional sql string, an optional image content ID and an
 * optional sequence number, encoded under field numbers 1 to 6. Each optional scalar and string
 * uses the same pattern: a nullable backing field, a getter that falls back to 0 or "", a
 * Specified property that reports or toggles presence, and ShouldSerialize and Reset methods named
 * so the serializer finds them by convention.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WebElement")]
  public class WebElement : global::ProtoBuf.IExtensible {
    public WebElement() {}
    
    private uint _webElementID;
    /// <summary>
    /// Required, so it is written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"webElementID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webElementID {
      get { return _webElementID; }
      set { _webElementID = value; }
    }
    /// <summary>
    /// Unset reads as 0 through the getter. webElementTypeIDSpecified is the only way to tell that
    /// from an explicit 0.
    /// </summary>
    private uint? _webElementTypeID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"webElementTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webElementTypeID {
      get { return _webElementTypeID ?? default(uint); }
      set { _webElementTypeID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool webElementTypeIDSpecified {
      get { return _webElementTypeID != null; }
      set {
        if (value == (_webElementTypeID == null))
          _webElementTypeID = value ? webElementTypeID : (uint?)null;
      }
    }
    private bool ShouldSerializewebElementTypeID() { return webElementTypeIDSpecified; }
    private void ResetwebElementTypeID() { webElementTypeIDSpecified = false; }
  
    /// <summary>
    /// Readonly and non-null. Properties are nested as full messages, and callers add to this list
    /// in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebElementProperty> _webElementProperties = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebElementProperty>();
    [global::ProtoBuf.ProtoMember(3, Name=@"webElementProperties", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebElementProperty> webElementProperties {
      get { return _webElementProperties; }
    }
  
    private string _sql;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      // An unset sql reads as "", the same as an explicit empty string.
      get { return _sql ?? ""; }
      set { _sql = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sqlSpecified {
      get { return _sql != null; }
      set {
        if (value == (_sql == null))
          _sql = value ? sql : null;
      }
    }
    private bool ShouldSerializesql() { return sqlSpecified; }
    private void Resetsql() { sqlSpecified = false; }
  
    /// <summary>
    /// Holds a content ID as a plain number rather than a nested WebContent message.
    /// </summary>
    private uint? _imageWebContentID;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"imageWebContentID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint imageWebContentID {
      get { return _imageWebContentID ?? default(uint); }
      set { _imageWebContentID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool imageWebContentIDSpecified {
      get { return _imageWebContentID != null; }
      set {
        // Passing true while unset stores 0 explicitly, so the field is written as 0. Passing
        // false while set clears it.
        if (value == (_imageWebContentID == null))
          _imageWebContentID = value ? imageWebContentID : (uint?)null;
      }
    }
    private bool ShouldSerializeimageWebContentID() { return imageWebContentIDSpecified; }
    private void ResetimageWebContentID() { imageWebContentIDSpecified = false; }
  
    /// <summary>
    /// An unset sequence reads as 0 and cannot be told from an explicit 0 without
    /// sequenceSpecified.
    /// </summary>
    private uint? _sequence;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sequence {
      get { return _sequence ?? default(uint); }
      set { _sequence = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sequenceSpecified {
      get { return _sequence != null; }
      set {
        if (value == (_sequence == null))
          _sequence = value ? sequence : (uint?)null;
      }
    }
    /// <summary>
    /// protobuf-net calls this method before writing sequence and skips the field when it returns
    /// false.
    /// </summary>
    private bool ShouldSerializesequence() { return sequenceSpecified; }
    private void Resetsequence() { sequenceSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Returns the stored holder of unknown fields, creating it only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
