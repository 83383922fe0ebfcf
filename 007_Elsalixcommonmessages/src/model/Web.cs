/*
 * A site-level message with five fields: an optional default page ID, an optional access flag, a
 * repeated list of WebPage messages, a repeated list of plain content IDs and a repeated list of
 * WebContent images. Each optional scalar has a nullable backing field, with a Specified property
 * and a ShouldSerialize method that expose whether it was set and control whether it is written.
 * The three lists are created with the object and exposed only as references, so callers fill them
 * in place.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Web")]
  public class Web : global::ProtoBuf.IExtensible {
    public Web() {}
    
    private uint? _defaultWebPageID;
    /// <summary>
    /// Not required, so an unset ID reads as 0. That cannot be told from a stored 0 except through
    /// defaultWebPageIDSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"defaultWebPageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defaultWebPageID {
      get { return _defaultWebPageID ?? default(uint); }
      set { _defaultWebPageID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool defaultWebPageIDSpecified {
      get { return _defaultWebPageID != null; }
      set {
        // Example: with _defaultWebPageID null, setting the flag to true compares true to true and
        // stores the getter's 0, so the field becomes an explicit 0 and is written.
        if (value == (_defaultWebPageID == null))
          _defaultWebPageID = value ? defaultWebPageID : (uint?)null;
      }
    }
    private bool ShouldSerializedefaultWebPageID() { return defaultWebPageIDSpecified; }
    /// <summary>
    /// Resets through the Specified setter, which nulls the backing field only if a value was
    /// there.
    /// </summary>
    private void ResetdefaultWebPageID() { defaultWebPageIDSpecified = false; }
  
    private bool? _acEnabled;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"acEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool acEnabled {
      get { return _acEnabled ?? default(bool); }
      set { _acEnabled = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool acEnabledSpecified {
      get { return _acEnabled != null; }
      set {
        // Setting true keeps any existing flag value. Setting true on an unset flag stores an
        // explicit false.
        if (value == (_acEnabled == null))
          _acEnabled = value ? acEnabled : (bool?)null;
      }
    }
    private bool ShouldSerializeacEnabled() { return acEnabledSpecified; }
    private void ResetacEnabled() { acEnabledSpecified = false; }
  
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebPage> _pages = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebPage>();
    [global::ProtoBuf.ProtoMember(3, Name=@"pages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebPage> pages {
      get { return _pages; }
    }
  
    /// <summary>
    /// Repeated unsigned IDs with no packing option, so each entry is written as its own varint
    /// field and read back in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _acWebContentID = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"acWebContentID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> acWebContentID {
      get { return _acWebContentID; }
    }
  
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebContent> _images = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebContent>();
    [global::ProtoBuf.ProtoMember(5, Name=@"images", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.WebContent> images {
      get { return _images; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the holder for unknown fields only when createIfMissing is true. Messages with no
    /// extra data keep it null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
