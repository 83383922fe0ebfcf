/*
 * Carries one web content request as a protobuf message: an optional action applied to a list of
 * numeric content ids. The action uses a nullable backing field with a Specified property so that
 * an unset action is not written. The id list is created once, filled in place and never null.
 */
namespace Elsalix.common.messages.ops {
  /// <summary>
  /// Tells the HAL's file synchronizer which web contents changed and what to do with them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WebControl")]
  public partial class WebControl : global::ProtoBuf.IExtensible {
    public WebControl() {}

    private WebControl.Action? _action;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public WebControl.Action action {
      // An unset action reads as Update, the enum's zero, so code that ignores actionSpecified
      // treats a missing action as Update.
      get { return _action ?? default(WebControl.Action); }
      set { _action = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool actionSpecified {
      get { return _action != null; }
      set {
        if (value == (_action == null))
          _action = value ? this.action : (WebControl.Action?)null;
      }
    }
    private bool ShouldSerializeaction() { return actionSpecified; }
    private void Resetaction() { actionSpecified = false; }

    /// <summary>
    /// Each id is written as its own varint field, in list order. Nothing removes duplicates, so
    /// repeated ids reach the reader as given.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _webContentIds = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"webContentIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> webContentIds {
      get { return _webContentIds; }
    }

    /// <summary>
    /// Update takes the changed files, Restart also restarts the web server (its access settings
    /// changed), Delete removes the files.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Action")]
    public enum Action {
      [global::ProtoBuf.ProtoEnum(Name=@"Update", Value=0)]
      Update = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Restart", Value=1)]
      Restart = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"Delete", Value=2)]
      Delete = 2
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
