/*
 * Wraps one operational request or answer as a protobuf message: a message type, a reference id,
 * and slots for devices, a route table update, web control entries and a configuration action.
 * messageType names the slot that matters, but every slot can be filled at once and each one that
 * is set is written, so the reader chooses what to use. Optional scalars use nullable backing
 * fields with Specified properties, object members use null for absent, and the lists are created
 * once and never null.
 */
namespace Elsalix.common.messages.ops {
  /// <summary>
  /// An operational message: the devices it reads or writes, answered under the same refId.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpsMessage")]
  public partial class OpsMessage : global::ProtoBuf.IExtensible {
    public OpsMessage() {}

    private OpsMessage.MessageType? _messageType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public OpsMessage.MessageType messageType {
      // An unset message type reads as DEVICES, the enum's zero, so messageTypeSpecified tells
      // whether a type was actually sent.
      get { return _messageType ?? default(OpsMessage.MessageType); }
      set { _messageType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool messageTypeSpecified {
      get { return _messageType != null; }
      set {
        if (value == (_messageType == null))
          _messageType = value ? this.messageType : (OpsMessage.MessageType?)null;
      }
    }
    private bool ShouldSerializemessageType() { return messageTypeSpecified; }
    private void ResetmessageType() { messageTypeSpecified = false; }

    private uint? _refId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"refId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint refId {
      // An absent refId reads as 0. When answering under the same id, copy it only if
      // refIdSpecified is true, or the reply will carry an explicit 0.
      get { return _refId ?? default(uint); }
      set { _refId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool refIdSpecified {
      get { return _refId != null; }
      set {
        if (value == (_refId == null))
          _refId = value ? this.refId : (uint?)null;
      }
    }
    private bool ShouldSerializerefId() { return refIdSpecified; }
    private void ResetrefId() { refIdSpecified = false; }

    /// <summary>
    /// This list is filled in place like the other lists, so it can only be emptied by clearing it,
    /// never by replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Device> _devices = new global::System.Collections.Generic.List<Device>();
    [global::ProtoBuf.ProtoMember(3, Name=@"devices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Device> devices {
      get { return _devices; }
    }

    /// <summary>
    /// Null, which is also the declared default, means the member is not written. A non-null
    /// instance is written even if its own sql is absent.
    /// </summary>
    private RouteTableUpdate _routeTableUpdate = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"routeTableUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RouteTableUpdate routeTableUpdate {
      get { return _routeTableUpdate; }
      set { _routeTableUpdate = value; }
    }

    private readonly global::System.Collections.Generic.List<WebControl> _webcontrol = new global::System.Collections.Generic.List<WebControl>();
    [global::ProtoBuf.ProtoMember(5, Name=@"webcontrol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WebControl> webcontrol {
      get { return _webcontrol; }
    }

    /// <summary>
    /// This follows the same null-means-absent rule as routeTableUpdate, so a reader must test for
    /// null before using it.
    /// </summary>
    private Configuration _config = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Configuration config {
      get { return _config; }
      set { _config = value; }
    }

    /// <summary>
    /// DEVICES carries device changes, CONTROL control reads and writes, PERIPHERAL peripheral parameter writes, RouteTableUpdate a new route table, WebControl changed web contents,
    /// Config a configuration file action (config).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
    public enum MessageType {
      /// <summary>
      /// These numbers go on the wire, so renumbering or reusing one breaks exchange with existing
      /// senders and readers.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"DEVICES", Value=0)]
      DEVICES = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"CONTROL", Value=1)]
      CONTROL = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"PERIPHERAL", Value=2)]
      PERIPHERAL = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"RouteTableUpdate", Value=3)]
      RouteTableUpdate = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"WebControl", Value=4)]
      WebControl = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"Config", Value=5)]
      Config = 5
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
