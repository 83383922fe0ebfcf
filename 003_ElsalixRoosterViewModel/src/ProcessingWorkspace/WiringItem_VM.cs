using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// One end of a branch being drawn: the node or vertex it starts from (or ends at), the
    /// point in pixels where it attaches, what it may be joined to, and the points the drawn
    /// branch passes (grid units), which the wiring view fills as the mouse moves.
    /// </summary>
    public class WiringItem_VM : ViewModelBase
    {
        public WiringItem_VM()
        {
            BranchPoints = new List<Point>();
        }

        public Node_VM NodeVM { get; set; }

        public Vertex_VM VertexVM { get; set; }

        public Point Point { get; set; }

        public WiringSearchCriteria SearchCriteria { get; set; }

        public List<Point> BranchPoints { get; private set; }
    }

    /// <summary>
    /// What a branch being drawn may end on: nodes of the other direction, not of its own block.
    /// </summary>
    public class WiringSearchCriteria
    {
        public Enums.CHANNEL_DIRECTION TargetDirection { get; set; }

        public Block_VM ExcludedBlockVM { get; set; }
    }
}
