/*
 * A protocol-buffer message for a group. It carries a required numeric ID, an optional flag, a
 * repeated list of User messages and two optional strings, and protobuf-net maps them through the
 * numbers in the ProtoMember attributes. Each optional value keeps a nullable backing field, so
 * "never set" differs from "set to the default". The paired Specified property and ShouldSerialize
 * method read that difference, and the field is written only when it holds.
 */
namespace Elsalix.common.messages.model {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserGroup")]
  public class UserGroup : global::ProtoBuf.IExtensible {
    public UserGroup() {}
    
    private uint _userGroupID;
    /// <summary>
    /// Required, so protobuf-net always writes the ID, even when it is zero. A group made with the
    /// parameterless constructor carries ID 0 until one is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userGroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint userGroupID {
      get { return _userGroupID; }
      set { _userGroupID = value; }
    }
    private bool? _everyone;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"everyone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool everyone {
      // An unset flag reads as false here, just like an explicit false. Only everyoneSpecified
      // tells the two apart.
      get { return _everyone ?? default(bool); }
      set { _everyone = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool everyoneSpecified {
      get { return _everyone != null; }
      set {
        // Acts only when the request changes the state. Passing true while the flag is unset
        // stores the getter's current value, false, so the field becomes an explicit false and is
        // written. Passing false while it is set nulls it. Any other call leaves the value
        // untouched.
        if (value == (_everyone == null))
          _everyone = value ? everyone : (bool?)null;
      }
    }
    private bool ShouldSerializeeveryone() { return everyoneSpecified; }
    private void Reseteveryone() { everyoneSpecified = false; }
  
    /// <summary>
    /// Readonly and created with the object, so the list is never null. Callers add users to this
    /// same instance rather than assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Elsalix.common.messages.model.User> _users = new global::System.Collections.Generic.List<global::Elsalix.common.messages.model.User>();
    [global::ProtoBuf.ProtoMember(3, Name=@"users", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Elsalix.common.messages.model.User> users {
      get { return _users; }
    }
  
    private string _name;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      // An unset name reads as an empty string, so check nameSpecified to tell unset from
      // explicitly empty. Assigning null makes the name unset again.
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
    /// Holds fields the serializer does not recognise, so they are carried along when the message
    /// is read and written again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
