/*
 * A message for one property of an element. It holds a required property ID, an optional type ID,
 * an optional data string and an optional sql string, all serialized by protobuf-net. Each
 * optional member keeps null in its backing field while unset. The getters then return 0 or "",
 * and the Specified properties and ShouldSerialize methods use that null to decide presence and
 * output.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WebElementProperty")]
  public class WebElementProperty : global::ProtoBuf.IExtensible {
    public WebElementProperty() {}
    
    private uint _webElementPropertyID;
    /// <summary>
    /// Required, so the ID is always written, even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"webElementPropertyID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webElementPropertyID {
      get { return _webElementPropertyID; }
      set { _webElementPropertyID = value; }
    }
    private uint? _webElementPropertyTypeID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"webElementPropertyTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webElementPropertyTypeID {
      // Returns 0 when no type was given.
      get { return _webElementPropertyTypeID ?? default(uint); }
      set { _webElementPropertyTypeID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool webElementPropertyTypeIDSpecified {
      get { return _webElementPropertyTypeID != null; }
      set {
        if (value == (_webElementPropertyTypeID == null))
          _webElementPropertyTypeID = value ? webElementPropertyTypeID : (uint?)null;
      }
    }
    private bool ShouldSerializewebElementPropertyTypeID() { return webElementPropertyTypeIDSpecified; }
    private void ResetwebElementPropertyTypeID() { webElementPropertyTypeIDSpecified = false; }
  
    private string _data;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string data {
      // Unset data reads as "". dataSpecified separates that from data that was explicitly empty.
      get { return _data ?? ""; }
      set { _data = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool dataSpecified {
      get { return _data != null; }
      set {
        // Example: with _data null, setting dataSpecified to true stores "", so an empty string is
        // then written. With _data "x", setting it to true changes nothing and "x" stays.
        if (value == (_data == null))
          _data = value ? data : null;
      }
    }
    private bool ShouldSerializedata() { return dataSpecified; }
    /// <summary>
    /// Clears the data through the Specified setter.
    /// </summary>
    private void Resetdata() { dataSpecified = false; }
  
    private string _sql;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      // Assigning null here unsets sql, just as setting sqlSpecified to false does.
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
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps unknown fields from the wire so they survive a rewrite.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
