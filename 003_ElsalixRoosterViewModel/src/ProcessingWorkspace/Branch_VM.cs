using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A branch drawn between nodes (or hanging from another branch), with its bend points.
    /// </summary>
    public class Branch_VM : BaseProcessingItem_VM
    {
        private readonly ProcessingWorkspace_VM _workspaceVM;
        private ObservableCollection<Vertex_VM> _vertexVMs;

        public Branch_VM(Branch branch, ProcessingWorkspace_VM workspaceVM)
        {
            Branch = branch;
            _workspaceVM = workspaceVM;
        }

        public Branch Branch { get; private set; }

        /// <summary>
        /// A branch is drawn from the workspace's origin: its vertices stand where they are on it.
        /// </summary>
        public double X_PU
        {
            get { return 0; }
        }

        public double Y_PU
        {
            get { return 0; }
        }

        /// <summary>
        /// Made on first read: the Model adds a new branch to the configuration before its
        /// vertices.
        /// </summary>
        public ObservableCollection<Vertex_VM> VertexVMs
        {
            get
            {
                if (_vertexVMs == null)
                {
                    _vertexVMs = new ObservableCollection<Vertex_VM>();
                    for (int index = 0; index < Branch.Vertices.Count; index++)
                    {
                        VERTEX_POSITION position = index == 0 ? VERTEX_POSITION.START
                            : (index == Branch.Vertices.Count - 1 ? VERTEX_POSITION.END : VERTEX_POSITION.MIDDLE);
                        _vertexVMs.Add(new Vertex_VM(Branch.Vertices[index], this, position));
                    }
                }
                return _vertexVMs;
            }
        }

        public bool IsMatch(Branch branch)
        {
            return Branch == branch;
        }

        /// <summary>
        /// A pasted branch stands on its vertices: its first vertex is joined to an output node
        /// that stands there, and its last to an input node that stands there and takes a branch.
        /// </summary>
        public void CheckPastedBranchForTerminalConnections()
        {
            if (Branch.Vertices.Count < 2)
            {
                return;
            }
            Vertex first = Branch.Vertices[0];
            Vertex last = Branch.Vertices[Branch.Vertices.Count - 1];
            Node_VM source = _workspaceVM.FindNodeVMAt(first.X, first.Y, CHANNEL_DIRECTION.OUTPUT);
            if (source != null && Branch.getOutputNode() == null)
            {
                Branch.ConnectNode(source.Node);
            }
            Node_VM sink = _workspaceVM.FindNodeVMAt(last.X, last.Y, CHANNEL_DIRECTION.INPUT);
            if (sink != null && Branch.InputNode == null && sink.IsAcceptingBranchConnections())
            {
                Branch.ConnectNode(sink.Node);
            }
        }

        public override void Cleanup()
        {
            if (_vertexVMs != null)
            {
                foreach (Vertex_VM vertexVM in _vertexVMs)
                {
                    vertexVM.Cleanup();
                }
            }
            base.Cleanup();
        }
    }
}
