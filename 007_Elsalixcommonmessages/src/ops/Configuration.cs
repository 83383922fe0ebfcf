/*
 * Carries one configuration file request or answer as a protobuf message, in which the action, the
 * file name and the readiness status are each optional. For every field the nullable backing value
 * decides everything: the getter substitutes a default, the Specified property reports presence,
 * and ShouldSerialize and Reset let the serializer write only present fields.
 */
namespace Elsalix.common.messages.ops {
  /// <summary>
  /// A configuration file action on the HAL: upload writes the HAL's configuration into filename
  /// (for SCP to fetch), status asks whether that file is ready; the answer carries status.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Configuration")]
  public partial class Configuration : global::ProtoBuf.IExtensible {
    public Configuration() {}

    private Configuration.Action? _action;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Configuration.Action action {
      // An unset action reads as upload, the enum's zero, so check actionSpecified before treating
      // upload as requested.
      get { return _action ?? default(Configuration.Action); }
      set { _action = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool actionSpecified {
      get { return _action != null; }
      set {
        // This acts only when presence changes. Setting true on an unset field stores the current
        // getter value (upload), so upload is then written; setting false drops the value;
        // repeating the current state leaves it alone.
        if (value == (_action == null))
          _action = value ? this.action : (Configuration.Action?)null;
      }
    }
    private bool ShouldSerializeaction() { return actionSpecified; }
    private void Resetaction() { actionSpecified = false; }

    private string _filename;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"filename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string filename {
      // An absent name reads as an empty string. Assigning null makes filenameSpecified false, and
      // the name is then not written.
      get { return _filename ?? ""; }
      set { _filename = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool filenameSpecified {
      get { return _filename != null; }
      set {
        if (value == (_filename == null))
          _filename = value ? this.filename : (string)null;
      }
    }
    private bool ShouldSerializefilename() { return filenameSpecified; }
    private void Resetfilename() { filenameSpecified = false; }

    private Configuration.Status? _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Configuration.Status status {
      // An unset status reads as busy (0), so a reply without a status looks busy to code that
      // ignores statusSpecified.
      get { return _status ?? default(Configuration.Status); }
      set { _status = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool statusSpecified {
      get { return _status != null; }
      set {
        if (value == (_status == null))
          _status = value ? this.status : (Configuration.Status?)null;
      }
    }
    private bool ShouldSerializestatus() { return statusSpecified; }
    private void Resetstatus() { statusSpecified = false; }

    [global::ProtoBuf.ProtoContract(Name=@"Action")]
    public enum Action {
      /// <summary>
      /// Both sides rely on these wire numbers, and renumbering them breaks exchange with messages
      /// already in use.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"upload", Value=0)]
      upload = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"status", Value=1)]
      status = 1
    }

    /// <summary>
    /// Whether the file of an upload is written yet.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Status")]
    public enum Status {
      [global::ProtoBuf.ProtoEnum(Name=@"busy", Value=0)]
      busy = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"ready", Value=1)]
      ready = 1
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
