/*
 * Declares the protobuf-net message contracts exchanged with a HAL: an Envelope whose type and
 * command say which of its payload fields is filled, and an ExceptionMessage that wraps a failure
 * text. Each optional scalar is kept in a nullable backing field. Reading an unset one gives its
 * default, while the paired Specified property and ShouldSerialize method report that it was never
 * set and keep it off the wire. Message payloads are plain references left null when absent, the
 * opsMessages list always exists, and each class keeps an extension object for fields it does not
 * declare.
 */
namespace Elsalix.common.messages {
  /// <summary>
  /// Every message to and from a HAL. An answer that carries exceptionMessage reports a failure.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Envelope")]
  public partial class Envelope : global::ProtoBuf.IExtensible {
    public Envelope() {}

    private Envelope.MessageType? _messageType;
    /// <summary>
    /// Tag numbers 1 to 7 are what the other end matches fields by, so renumbering or reusing one
    /// breaks messages between the two sides; TwosComplement writes the enum as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Envelope.MessageType messageType {
      // An unset type reads as OPERATIONAL (0), the same as one set to 0; only
      // messageTypeSpecified tells them apart.
      get { return _messageType ?? default(Envelope.MessageType); }
      set { _messageType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool messageTypeSpecified {
      get { return _messageType != null; }
      set {
        // Acts only when the requested state differs from the current one: true on an unset field
        // stores the default it reads as, so it is then written, and false drops the value.
        if (value == (_messageType == null))
          _messageType = value ? this.messageType : (Envelope.MessageType?)null;
      }
    }
    /// <summary>
    /// protobuf-net finds this and Reset by name, to decide whether to write the field and to clear
    /// it; both go through the Specified property.
    /// </summary>
    private bool ShouldSerializemessageType() { return messageTypeSpecified; }
    private void ResetmessageType() { messageTypeSpecified = false; }

    private Envelope.Command? _command;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Envelope.Command command {
      get { return _command ?? default(Envelope.Command); }
      set { _command = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool commandSpecified {
      get { return _command != null; }
      set {
        if (value == (_command == null))
          _command = value ? this.command : (Envelope.Command?)null;
      }
    }
    private bool ShouldSerializecommand() { return commandSpecified; }
    private void Resetcommand() { commandSpecified = false; }

    private uint? _refId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"refId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint refId {
      // An unset refId reads as 0, so a caller that must tell a real 0 apart checks
      // refIdSpecified.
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
    /// Readonly with no setter: the list is created with the envelope and deserialization adds to
    /// it, so an envelope without ops messages has an empty list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Elsalix.common.messages.ops.OpsMessage> _opsMessages = new global::System.Collections.Generic.List<Elsalix.common.messages.ops.OpsMessage>();
    [global::ProtoBuf.ProtoMember(4, Name=@"opsMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Elsalix.common.messages.ops.OpsMessage> opsMessages {
      get { return _opsMessages; }
    }

    private string _sql;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      // Unset sql reads as an empty string while sqlSpecified stays false; assigning null unsets
      // it again.
      get { return _sql ?? ""; }
      set { _sql = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sqlSpecified {
      get { return _sql != null; }
      set {
        if (value == (_sql == null))
          _sql = value ? this.sql : (string)null;
      }
    }
    private bool ShouldSerializesql() { return sqlSpecified; }
    private void Resetsql() { sqlSpecified = false; }

    /// <summary>
    /// Payload messages have no Specified pair: null means absent, and DefaultValue(null) keeps a
    /// null one from being written.
    /// </summary>
    private ExceptionMessage _exceptionMessage = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exceptionMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ExceptionMessage exceptionMessage {
      get { return _exceptionMessage; }
      set { _exceptionMessage = value; }
    }

    private Elsalix.common.messages.hostcontrol.HostControlMessage _hostControlMessage = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"hostControlMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Elsalix.common.messages.hostcontrol.HostControlMessage hostControlMessage {
      get { return _hostControlMessage; }
      set { _hostControlMessage = value; }
    }

    /// <summary>
    /// OPERATIONAL and ops (also spelt OpsMessage) both carry opsMessages; HostControl carries
    /// hostControlMessage; Exception is an answer that carries exceptionMessage.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
    public enum MessageType {
      /// <summary>
      /// The ProtoEnum names and values are the wire contract; OpsMessage below has no attribute
      /// and is only a second C# name for value 1.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"OPERATIONAL", Value=0)]
      OPERATIONAL = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"ops", Value=1)]
      ops = 1,
      OpsMessage = ops,
      [global::ProtoBuf.ProtoEnum(Name=@"HostControl", Value=2)]
      HostControl = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"Exception", Value=3)]
      Exception = 3
    }

    /// <summary>
    /// RAW_MESSAGE and SET (also spelt set) carry opsMessages; SYNC_UPDATE carries sql for the HAL's copy of the configuration;
    /// GET (also spelt get) reads what the message names.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Command")]
    public enum Command {
      [global::ProtoBuf.ProtoEnum(Name=@"RAW_MESSAGE", Value=0)]
      RAW_MESSAGE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"SYNC_UPDATE", Value=1)]
      SYNC_UPDATE = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"SET", Value=2)]
      SET = 2,
      /// <summary>
      /// set and get are C# aliases of SET and GET with the same numbers, so they serialize as 2
      /// and 3.
      /// </summary>
      set = SET,
      [global::ProtoBuf.ProtoEnum(Name=@"GET", Value=3)]
      GET = 3,
      get = GET
    }

    /// <summary>
    /// Holds fields read from the wire whose tags this class does not declare, created on demand
    /// when createIfMissing is true, so they can be written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A failure reported by a HAL.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExceptionMessage")]
  public partial class ExceptionMessage : global::ProtoBuf.IExtensible {
    public ExceptionMessage() {}

    /// <summary>
    /// The single optional field; null when the failure carries no details.
    /// </summary>
    private ExceptionMessage.Exception _exception = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"exception", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ExceptionMessage.Exception exception {
      get { return _exception; }
      set { _exception = value; }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Exception")]
    public partial class Exception : global::ProtoBuf.IExtensible {
      public Exception() {}

      private string _message;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string message {
        // An absent message text reads as an empty string; messageSpecified says whether one was
        // sent.
        get { return _message ?? ""; }
        set { _message = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool messageSpecified {
        get { return _message != null; }
        set {
          if (value == (_message == null))
            _message = value ? this.message : (string)null;
        }
      }
      private bool ShouldSerializemessage() { return messageSpecified; }
      private void Resetmessage() { messageSpecified = false; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
