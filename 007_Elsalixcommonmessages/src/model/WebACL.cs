/*
 * An access-control message with a required ACL ID, an optional page ID, repeated UserGroup and
 * User messages and an optional sql string, mapped by protobuf-net through field numbers 1 to 5.
 * Groups and users are nested as full copies of their messages, not as references by ID. The
 * optional members track "set or unset" through nullable backing fields and Specified properties,
 * which also decide what gets written.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WebACL")]
  public class WebACL : global::ProtoBuf.IExtensible {
    public WebACL() {}
    
    private uint _webACLID;
    /// <summary>
    /// Required, so the ID is always written, even as zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"webACLID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webACLID {
      get { return _webACLID; }
      set { _webACLID = value; }
    }
    /// <summary>
    /// Nullable so an ACL can exist without a page. webPageIDSpecified stays false until a value is
    /// assigned, even 0.
    /// </summary>
    private uint? _webPageID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"webPageID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint webPageID {
      get { return _webPageID ?? default(uint); }
      set { _webPageID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool webPageIDSpecified {
      get { return _webPageID != null; }
      set {
        // Example: with _webPageID at 7, setting the flag to true compares true to false and does
        // nothing, so 7 is kept. Setting it to false nulls the field, after which webPageID reads
        // 0 and is not written.
        if (value == (_webPageID == null))
          _webPageID = value ? webPageID : (uint?)null;
      }
    }
    private bool ShouldSerializewebPageID() { return webPageIDSpecified; }
    private void ResetwebPageID() { webPageIDSpecified = false; }
  
    /// <summary>
    /// Each entry is a complete UserGroup with its own user list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.UserGroup> _userGroups = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.UserGroup>();
    [global::ProtoBuf.ProtoMember(3, Name=@"userGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.UserGroup> userGroups {
      get { return _userGroups; }
    }
  
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.User> _users = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.User>();
    [global::ProtoBuf.ProtoMember(4, Name=@"users", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.User> users {
      get { return _users; }
    }
  
    private string _sql;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      // A missing sql value reads as an empty string. sqlSpecified distinguishes that case from an
      // explicitly empty one.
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
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
