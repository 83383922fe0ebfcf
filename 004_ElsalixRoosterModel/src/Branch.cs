using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows;

using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;

using MsgBranch = Elsalix.common.messages.model.Branch;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A wire of the processing view from a source (an output node) to a sink (an input node). A
    /// branch may hang from another branch instead of starting at a node; it then takes its audio
    /// from that branch's source, and the branches hanging from it are its ChildBranches. A drawn
    /// branch is stored in the configuration's database as its message (model.Branch) with its
    /// vertices; a copy on the clipboard is its message only (data only).
    /// </summary>
    [Serializable]
    public partial class Branch : ObservableObject, ISerializable
    {
        #region Protected and Private Fields and Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Branch";
        private ConfigManager _configMgr;
        private Node _inputNode;
        private Node _outputNode;
        private Branch _parentBranch;
        private List<Branch> _childBranches = new List<Branch>();
        private bool _visible;
        private bool _dataOnly;
        private MsgBranch _branchMessage = new MsgBranch();
        private List<Vertex> _vertices = new List<Vertex>();
        #endregion

        /// <summary>
        /// A branch the user draws (or pastes): from a node, or hanging from parentBranch, along
        /// points. Of the two nodes, the one of an output group is the source and the other the
        /// sink; either may be null, as both are for a pasted branch, which stands on its
        /// vertices until the ViewModel connects it. It is stored; a branch that joins a source
        /// to a sink claims its expansion-bus routes and the chain is compiled.
        /// </summary>
        public Branch(ConfigManager configMgr, Branch parentBranch, Node node1, Node node2, List<Point> points)
            : this(configMgr, nodeOf(AudioDirection.Input, node1, node2), nodeOf(AudioDirection.Output, node1, node2), true)
        {
            foreach (Point point in points ?? new List<Point>())
            {
                MsgBranch.Vertex vertexMessage = new MsgBranch.Vertex();
                vertexMessage.x = point.X;
                vertexMessage.y = point.Y;
                _branchMessage.vertices.Add(vertexMessage);
            }
            if (parentBranch != null)
            {
                _parentBranch = parentBranch;
                parentBranch.ChildBranches.Add(this);
                _branchMessage.parentBranchId = parentBranch.BranchID;
            }
            _configMgr.dbManager.CreateBranch(ref _branchMessage);
            createVertices();

            ArrayList messages = new ArrayList();
            messages.Add(_branchMessage);
            _configMgr.AddCompoundEntryToUndoStack(null, messages, UndoOperation.RecordCreated);

            if (getOutputNode() != null && _inputNode != null)
            {
                bool started = MessageBuilder.StartMessage();
                if (XBus)
                {
                    _configMgr.XBusManager.createXBusWiresAndBlocks(this, XBusManager.compileRule.DelayedCompile);
                }
                _configMgr.DSPManager.Compile(false);
                MessageBuilder.SendMessage(_configMgr, started);
            }
        }

        /// <summary>
        /// A stored branch, as the configuration is opened: it takes its nodes, and the branch it
        /// hangs from, by id.
        /// </summary>
        internal Branch(ConfigManager configMgr, MsgBranch branchMessage)
            : this(configMgr, findNode(configMgr, branchMessage.inputNodeId), findNode(configMgr, branchMessage.outputNodeId), branchMessage.visible)
        {
            _branchMessage = branchMessage;
            foreach (Branch branch in configMgr.Branches)
            {
                if (branchMessage.parentBranchId != 0 && branch.BranchID == branchMessage.parentBranchId)
                {
                    _parentBranch = branch;
                    branch.ChildBranches.Add(this);
                }
            }
            createVertices();
        }

        /// <summary>
        /// A copy from the clipboard: its message and vertices only.
        /// </summary>
        protected Branch(SerializationInfo info, StreamingContext context)
            : base(true)
        {
            _dataOnly = true;
            _branchMessage = (MsgBranch)info.GetValue("message", typeof(MsgBranch));
            createVertices();
        }

        /// <summary>
        /// Joins outputNode (the source) to inputNode (the sink); either may be null for a loose
        /// end. A visible branch is one the user drew and joins Branches; a hidden one is made by
        /// the model, as the expansion-bus passthru branches are, and joins InternalBranches.
        /// </summary>
        internal Branch(ConfigManager configMgr, Node inputNode, Node outputNode, bool visible)
            : base(true)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Branch", "visible = " + visible);
            _configMgr = configMgr;
            _inputNode = inputNode;
            _outputNode = outputNode;
            _visible = visible;
            _branchMessage.visible = visible;
            _branchMessage.inputNodeId = inputNode == null ? 0 : inputNode.NodeID;
            _branchMessage.outputNodeId = outputNode == null ? 0 : outputNode.NodeID;
            if (_inputNode != null)
            {
                _inputNode.ConnectedWires.Add(this);
            }
            if (_outputNode != null)
            {
                _outputNode.ConnectedWires.Add(this);
            }
            if (_visible)
            {
                _configMgr.Branches.Add(this);
            }
            else
            {
                _configMgr.InternalBranches.Add(this);
            }
        }

        #region Public Properties
        /// <summary>
        /// The branch's stored id; 0 for a hidden branch, which is not stored.
        /// </summary>
        public uint BranchID
        {
            get { return _branchMessage.branchId; }
        }

        public bool Visible
        {
            get { return _visible; }
        }

        /// <summary>
        /// The bend points of the branch, in order.
        /// </summary>
        public List<Vertex> Vertices
        {
            get { return _vertices; }
        }

        /// <summary>
        /// True when the branch carries audio over the expansion bus (XBusManager.checkXBus). It is
        /// worked out on each read, so it follows the nodes as they change.
        /// </summary>
        public bool XBus
        {
            get { return _configMgr.XBusManager.checkXBus(this); }
        }

        /// <summary>
        /// The sink node; null for a loose end.
        /// </summary>
        public Node InputNode
        {
            get { return _inputNode; }
        }

        /// <summary>
        /// The source node; null when the branch hangs from another branch or its start is loose
        /// (see getOutputNode).
        /// </summary>
        public Node OutputNode
        {
            get { return _outputNode; }
        }

        /// <summary>
        /// The branch this one hangs from; null when it starts at a node.
        /// </summary>
        public Branch ParentBranch
        {
            get { return _parentBranch; }
            internal set { _parentBranch = value; }
        }

        public List<Branch> ChildBranches
        {
            get { return _childBranches; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Deletes the branch, and those hanging from it: its expansion-bus routes are released
        /// first, then it leaves its nodes, the configuration and the database. A copy is left
        /// as it is.
        /// </summary>
        public void Delete()
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Branch", "BranchID = " + BranchID);
            if (!_dataOnly)
            {
                bool started = MessageBuilder.StartMessage();
                unroute();
                delete(false);
                MessageBuilder.SendMessage(_configMgr, started);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("message", _branchMessage);
        }

        /// <summary>
        /// The source that feeds the branch: its own OutputNode, or for a branch that hangs from
        /// another the source of that branch; null when there is none.
        /// </summary>
        public Node getOutputNode()
        {
            if (_outputNode == null && _parentBranch != null)
            {
                return _parentBranch.getOutputNode();
            }
            return _outputNode;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Releases the expansion-bus channels and route table entries of a drawn branch that
        /// carries audio over the bus (XBusManager.disconnectXBusWire), and of those hanging from
        /// it.
        /// </summary>
        internal void unroute()
        {
            if (_visible && XBus)
            {
                _configMgr.XBusManager.disconnectXBusWire(this, XBusManager.compileRule.Compile);
            }
        }

        /// <summary>
        /// Stores a moved vertex of a stored branch.
        /// </summary>
        internal void updateVertex(Vertex vertex)
        {
            int sequence = _vertices.IndexOf(vertex);
            _branchMessage.vertices[sequence].x = vertex.X;
            _branchMessage.vertices[sequence].y = vertex.Y;
            if (!_dataOnly && BranchID != 0)
            {
                _configMgr.dbManager.UpdateVertex(BranchID, sequence, vertex.X, vertex.Y);
            }
        }

        /// <summary>
        /// Removes the branch, and the branches hanging from it, from their nodes and from the
        /// configuration. When it had a source and led on to a sink or to other branches, the
        /// chain is then compiled without rebuilding the expansion-bus routes, unless noCompile is
        /// set, as it is while routing is rebuilt for the compiler. The expansion-bus routes of the
        /// branch are not touched here.
        /// </summary>
        internal void delete(bool noCompile)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Branch", "noCompile = " + noCompile);
            // Read before the ends are unlinked, so the compile decision reflects the branch as it
            // was.
            bool joined = getOutputNode() != null && (_inputNode != null || _childBranches.Count > 0);

            // Backwards, because each delete removes the child from this list.
            for (int ii = _childBranches.Count - 1; ii >= 0; ii--)
            {
                _childBranches[ii].delete(true);
            }
            if (_inputNode != null)
            {
                _inputNode.ConnectedWires.Remove(this);
            }
            if (_outputNode != null)
            {
                _outputNode.ConnectedWires.Remove(this);
            }
            if (_parentBranch != null)
            {
                _parentBranch.ChildBranches.Remove(this);
            }
            if (_visible)
            {
                _configMgr.Branches.Remove(this);
            }
            else
            {
                _configMgr.InternalBranches.Remove(this);
            }
            if (BranchID != 0)
            {
                _configMgr.dbManager.DeleteBranch(BranchID);
            }
            RaiseObjectDeleted(this);

            if (joined && !noCompile)
            {
                _configMgr.DSPManager.Compile(false);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Of two nodes, the one of the direction: Input for the sink, Output for the source;
        /// null when neither is.
        /// </summary>
        private static Node nodeOf(AudioDirection direction, Node node1, Node node2)
        {
            if (node1 != null && node1.Direction == direction)
            {
                return node1;
            }
            return node2 != null && node2.Direction == direction ? node2 : null;
        }

        private static Node findNode(ConfigManager configMgr, uint nodeId)
        {
            Node node;
            return configMgr.Nodes.TryGetValue(nodeId, out node) ? node : null;
        }

        private void createVertices()
        {
            foreach (MsgBranch.Vertex vertexMessage in _branchMessage.vertices)
            {
                _vertices.Add(new Vertex(this, vertexMessage.x, vertexMessage.y));
            }
        }
        #endregion
    }
}
