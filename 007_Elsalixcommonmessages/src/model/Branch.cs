/*
 * Declares protobuf-net contracts for a branch record and its nested bend-point type, so both can
 * be written to and read from the protocol buffer wire format by field number. Every scalar sits
 * in a plain backing field and is marked required, so it is written even when it is 0 or false.
 * The vertices go into a fixed list that the deserializer appends to. Each class keeps an
 * extension object for fields the contract does not know.
 */
namespace Elsalix.common.messages.model {
  /// <summary>
  /// A branch of the processing view: its sink (inputNodeId) and source (outputNodeId) nodes, 0 for a loose end; the branch it hangs from (0 for none); whether it is drawn; and its vertices in order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Branch")]
  public partial class Branch : global::ProtoBuf.IExtensible {
    public Branch() {}

    private uint _branchId;
    /// <summary>
    /// The field numbers 1 to 6, not member order, identify each value on the wire, so renumbering
    /// one breaks data already written. TwosComplement writes the uint as a plain varint, so an id
    /// of 5 costs one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"branchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint branchId {
      get { return _branchId; }
      set { _branchId = value; }
    }

    private uint _inputNodeId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"inputNodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint inputNodeId {
      get { return _inputNodeId; }
      set { _inputNodeId = value; }
    }

    private uint _outputNodeId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"outputNodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint outputNodeId {
      get { return _outputNodeId; }
      set { _outputNodeId = value; }
    }

    private uint _parentBranchId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"parentBranchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint parentBranchId {
      get { return _parentBranchId; }
      set { _parentBranchId = value; }
    }

    private bool _visible;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"visible", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool visible {
      get { return _visible; }
      set { _visible = value; }
    }

    /// <summary>
    /// The list has no setter and is never replaced. protobuf-net appends decoded vertices to this
    /// same instance in wire order, so callers Clear or Add rather than assign. An empty list
    /// writes nothing for field 6.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Branch.Vertex> _vertices = new global::System.Collections.Generic.List<Branch.Vertex>();
    [global::ProtoBuf.ProtoMember(6, Name=@"vertices", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Branch.Vertex> vertices {
      get { return _vertices; }
    }

    /// <summary>
    /// One bend point of a branch on the canvas.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Vertex")]
    public partial class Vertex : global::ProtoBuf.IExtensible {
      public Vertex() {}

      private double _x;
      /// <summary>
      /// A double in the default format goes out as a fixed 64-bit value, so each coordinate costs
      /// the same size whatever its magnitude.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public double x {
        get { return _x; }
        set { _x = value; }
      }

      private double _y;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public double y {
        get { return _y; }
        set { _y = value; }
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// This object is created only when a call passes createIfMissing as true. protobuf-net keeps
    /// unrecognised fields here and writes them back out on the next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
