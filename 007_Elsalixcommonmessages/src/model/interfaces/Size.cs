namespace Elsalix.common.messages.model.interfaces {
  /// <summary>
  /// The size of a web control. The values are stored as numbers with the web elements: 1 and 2,
  /// the same numbers as the Model's Size Medium and Large.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Size")]
  public enum Size {
    [global::ProtoBuf.ProtoEnum(Name=@"Normal", Value=1)]
    Normal = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"Large", Value=2)]
    Large = 2
  }
}
