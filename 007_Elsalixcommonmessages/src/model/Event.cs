/*
 * Describes one scheduled HAL event as a protobuf message. It has a required numeric id, an
 * optional enabled flag whose presence is tracked apart from its value, and a holder for fields
 * this type has no member for.
 */
namespace Elsalix.common.messages.model {
  /// <summary>
  /// A scheduled event of the HAL.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Event")]
  public partial class Event : global::ProtoBuf.IExtensible {
    public Event() {}

    private uint _eventId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint eventId {
      get { return _eventId; }
      set { _eventId = value; }
    }

    /// <summary>
    /// Null means the flag was never received or was cleared. The getter then reports false, so
    /// only enabledSpecified tells an unset flag from an explicit false.
    /// </summary>
    private bool? _enabled;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool enabled {
      get { return _enabled ?? default(bool); }
      set { _enabled = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool enabledSpecified {
      get { return _enabled != null; }
      set {
        if (value == (_enabled == null))
          _enabled = value ? this.enabled : (bool?)null;
      }
    }
    private bool ShouldSerializeenabled() { return enabledSpecified; }
    private void Resetenabled() { enabledSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
