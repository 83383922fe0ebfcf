/*
 * A message for one page, keyed by a required ID. It optionally carries a nested WebACL message, a
 * repeated list of WebElement messages, an optional name, an optional sql string and an optional
 * content ID. Scalars and strings track presence through nullable backing fields and Specified
 * properties, which also decide whether each field is written. The ACL is a plain reference
 * instead: null means absent, and it has no Specified companion.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WebPage")]
  public class WebPage : global::ProtoBuf.IExtensible {
    public WebPage() {}
    
    private uint _webPageID;
    /// <summary>
    /// Required, so the ID is written even as zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"webPageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webPageID {
      get { return _webPageID; }
      set { _webPageID = value; }
    }
    /// <summary>
    /// Stored as a reference, so changes made through it affect the same WebACL object that other
    /// holders may share.
    /// </summary>
    private global::Elsalix.common.messages.model.WebACL _webACL;
    /// <summary>
    /// With DefaultValue(null), a page without an ACL omits field 2. After reading such a page,
    /// webACL is null rather than an empty object, so callers must check for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"webACL", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::Elsalix.common.messages.model.WebACL webACL {
      get { return _webACL; }
      set { _webACL = value; }
    }
    /// <summary>
    /// Readonly and created with the page, so the list is never null. Elements are nested as full
    /// messages.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebElement> _webElements = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebElement>();
    [global::ProtoBuf.ProtoMember(3, Name=@"webElements", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebElement> webElements {
      get { return _webElements; }
    }
  
    private string _name;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      // An unset name reads as "". Use nameSpecified to tell it from an explicitly empty name.
      get { return _name ?? ""; }
      set { _name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified {
      get { return _name != null; }
      set {
        if (value == (_name == null))
          _name = value ? name : null;
      }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }
  
    private string _sql;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      // Returns "" when no sql was set.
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
    /// An optional content ID stored as a plain number. It reads as 0 when unset.
    /// </summary>
    private uint? _pageWebContentID;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"pageWebContentID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pageWebContentID {
      get { return _pageWebContentID ?? default(uint); }
      set { _pageWebContentID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool pageWebContentIDSpecified {
      get { return _pageWebContentID != null; }
      set {
        // Example: with the field null, setting the flag to true stores 0 and makes it written.
        // Setting it to false afterwards nulls it again, so it is omitted.
        if (value == (_pageWebContentID == null))
          _pageWebContentID = value ? pageWebContentID : (uint?)null;
      }
    }
    private bool ShouldSerializepageWebContentID() { return pageWebContentIDSpecified; }
    private void ResetpageWebContentID() { pageWebContentIDSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the holder of unknown fields only when asked to, and otherwise returns whatever is
    /// already stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
