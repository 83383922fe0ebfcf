using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A branch's loose end joined to a node: a pasted branch, which stands on its vertices,
    /// is connected by the ViewModel to the nodes its ends lie on.
    /// </summary>
    public partial class Branch
    {
        /// <summary>
        /// Joins the branch's loose end of the node's kind to the node: an output node becomes
        /// its source, an input node its sink. A branch that then joins a source to a sink claims
        /// its expansion-bus routes and the chain is compiled. Returns false, changing nothing,
        /// when that end is taken.
        /// </summary>
        public bool ConnectNode(Node node)
        {
            bool source = node.Direction == ElsalixFrame.Enums.AudioDirection.Output;
            if (_dataOnly || (source ? getOutputNode() != null : _inputNode != null))
            {
                return false;
            }
            if (source)
            {
                _outputNode = node;
                _branchMessage.outputNodeId = node.NodeID;
            }
            else
            {
                _inputNode = node;
                _branchMessage.inputNodeId = node.NodeID;
            }
            node.ConnectedWires.Add(this);
            _configMgr.dbManager.UpdateBranchNodes(BranchID, _branchMessage.inputNodeId, _branchMessage.outputNodeId);
            RaisePropertyChanged(source ? "OutputNode" : "InputNode");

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
            return true;
        }
    }
}
