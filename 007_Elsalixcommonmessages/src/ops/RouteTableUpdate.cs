/*
 * Carries one optional string of route table statements as a protobuf message, with presence
 * tracked apart from content.
 */
namespace Elsalix.common.messages.ops {
  /// <summary>
  /// Tells the HAL to take its route table again; sql carries the statements that change it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RouteTableUpdate")]
  public partial class RouteTableUpdate : global::ProtoBuf.IExtensible {
    public RouteTableUpdate() {}

    private string _sql;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      // Absent sql reads as an empty string, so sqlSpecified, not an empty check, tells whether
      // statements were sent. Setting sqlSpecified to true on an absent value writes an empty
      // string.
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

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
