namespace Elsalix.common.messages.model.interfaces {
  /// <summary>
  /// The orientation of a level control, stored as a number with its web element.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Orientation")]
  public enum Orientation {
    [global::ProtoBuf.ProtoEnum(Name=@"Horizontal", Value=1)]
    Horizontal = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"Vertical", Value=2)]
    Vertical = 2
  }
}
