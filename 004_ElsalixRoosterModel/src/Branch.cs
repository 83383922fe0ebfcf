using System.Collections.Generic;
using System.Reflection;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A wire of the processing view from a source (an output node) to a sink (an input node). A
    /// branch may hang from another branch instead of starting at a node; it then takes its audio
    /// from that branch's source, and the branches hanging from it are its ChildBranches.
    /// </summary>
    public class Branch : ObservableObject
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
        #endregion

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
            RaiseObjectDeleted(this);

            if (joined && !noCompile)
            {
                _configMgr.DSPManager.Compile(false);
            }
        }
        #endregion
    }
}
