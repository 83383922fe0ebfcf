/*
 * Defines the protobuf-net contracts for the processing view's blocks. A Block holds required
 * numeric ids, a canvas position, an optional name, nested child Blocks, and its NodeGroups, each
 * listing its Nodes. Ids and positions are marked required, so they are written even at zero, and
 * 0 stands for "none" in deviceId, audioPortId and parentBlockId. Lists are readonly and filled in
 * place. The class does not check that children's parentBlockId values or node counts agree with
 * anything.
 */
namespace Elsalix.common.messages.model {
  /// <summary>
  /// A block of the processing view: its type, name and place on the canvas, the device and audio port it stands for (0 for none), the block it sits in (0 for none), its child blocks and its node groups.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Block")]
  public partial class Block : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor when reading,
    /// including each nested child Block and NodeGroup.
    /// </summary>
    public Block() {}

    /// <summary>
    /// Required and varint-encoded, so blockId is written even when 0. The same holds for every
    /// uint id below.
    /// </summary>
    private uint _blockId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"blockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint blockId {
      get { return _blockId; }
      set { _blockId = value; }
    }

    private uint _blockTypeId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"blockTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint blockTypeId {
      get { return _blockTypeId; }
      set { _blockTypeId = value; }
    }

    /// <summary>
    /// name has no presence flag. An unset name reads as "", so a reader cannot tell "no name" from
    /// an empty one.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name ?? ""; }
      set { _name = value; }
    }

    /// <summary>
    /// x and y are doubles in protobuf-net's default 64-bit fixed encoding, so a canvas position
    /// carries over exactly.
    /// </summary>
    private double _x;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public double x {
      get { return _x; }
      set { _x = value; }
    }

    private double _y;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public double y {
      get { return _y; }
      set { _y = value; }
    }

    /// <summary>
    /// deviceId uses 0 for "no device". A real device therefore cannot have id 0 here.
    /// </summary>
    private uint _deviceId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint deviceId {
      get { return _deviceId; }
      set { _deviceId = value; }
    }

    private uint _audioPortId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"audioPortId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint audioPortId {
      get { return _audioPortId; }
      set { _audioPortId = value; }
    }

    /// <summary>
    /// parentBlockId is 0 for a top-level block. It is stored next to the children list, and
    /// nothing here keeps the two in step.
    /// </summary>
    private uint _parentBlockId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"parentBlockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint parentBlockId {
      get { return _parentBlockId; }
      set { _parentBlockId = value; }
    }

    /// <summary>
    /// Children are full Blocks, nested recursively, so a deep tree becomes deeply nested
    /// sub-messages. The list is readonly and filled with Add, and reading appends to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Block> _children = new global::System.Collections.Generic.List<Block>();
    [global::ProtoBuf.ProtoMember(9, Name=@"children", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Block> children {
      get { return _children; }
    }

    /// <summary>
    /// The block's input and output groups. Their order relative to each other is given by
    /// NodeGroup.sequence, not by list position alone.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NodeGroup> _nodeGroups = new global::System.Collections.Generic.List<NodeGroup>();
    [global::ProtoBuf.ProtoMember(10, Name=@"nodeGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NodeGroup> nodeGroups {
      get { return _nodeGroups; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The nodes of one input or output group of a block, in order; sequence counts the block's groups in the order the block makes them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NodeGroup")]
  public partial class NodeGroup : global::ProtoBuf.IExtensible {
    public NodeGroup() {}

    private uint _nodeGroupId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nodeGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint nodeGroupId {
      get { return _nodeGroupId; }
      set { _nodeGroupId = value; }
    }

    private uint _nodeTypeID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nodeTypeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint nodeTypeID {
      get { return _nodeTypeID; }
      set { _nodeTypeID = value; }
    }

    /// <summary>
    /// sequence counts the block's groups in the order the block creates them, starting from
    /// whatever the block uses. A reader sorts by sequence to rebuild that order.
    /// </summary>
    private uint _sequence;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sequence {
      get { return _sequence; }
      set { _sequence = value; }
    }

    /// <summary>
    /// minGroupNodeCount and maxGroupNodeCount bound how many nodes the group may hold. Neither is
    /// enforced against nodes in this class.
    /// </summary>
    private uint _minGroupNodeCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"minGroupNodeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint minGroupNodeCount {
      get { return _minGroupNodeCount; }
      set { _minGroupNodeCount = value; }
    }

    private uint _maxGroupNodeCount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"maxGroupNodeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint maxGroupNodeCount {
      get { return _maxGroupNodeCount; }
      set { _maxGroupNodeCount = value; }
    }

    /// <summary>
    /// The group's nodes are kept in order in a readonly list that is filled with Add.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NodeGroup.Node> _nodes = new global::System.Collections.Generic.List<NodeGroup.Node>();
    [global::ProtoBuf.ProtoMember(6, Name=@"nodes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NodeGroup.Node> nodes {
      get { return _nodes; }
    }

    /// <summary>
    /// One node of a node group, by its stored id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Node")]
    public partial class Node : global::ProtoBuf.IExtensible {
      public Node() {}

      /// <summary>
      /// nodeId is the node's stored id. It is required and written even when 0, and so is
      /// nodeTypeId.
      /// </summary>
      private uint _nodeId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint nodeId {
        get { return _nodeId; }
        set { _nodeId = value; }
      }

      private uint _nodeTypeId;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nodeTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint nodeTypeId {
        get { return _nodeTypeId; }
        set { _nodeTypeId = value; }
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
