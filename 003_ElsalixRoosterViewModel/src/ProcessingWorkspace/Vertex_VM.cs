/*
 * Wraps one model vertex for the workspace, recording the branch view model that owns it and
 * whether it is the start, a middle or the end point. Its pixel coordinates are derived from the
 * vertex's grid units on each read and are re-announced whenever the model moves it.
 */
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A bend point of a branch, at its start, in its middle or at its end.
    /// </summary>
    public class Vertex_VM : BaseProcessingItem_VM
    {
        private readonly PropertyObserver<Vertex> _observer;

        public Vertex_VM(Vertex vertex, Branch_VM branchVM, VERTEX_POSITION position)
        {
            Vertex = vertex;
            BranchVM = branchVM;
            Position = position;
            // X feeds only WorkspaceX_PU and Y only WorkspaceY_PU, so moving along one axis
            // refreshes just that property.
            _observer = new PropertyObserver<Vertex>(vertex)
                .RegisterHandler(n => n.X, n => RaisePropertyChanged("WorkspaceX_PU"))
                .RegisterHandler(n => n.Y, n => RaisePropertyChanged("WorkspaceY_PU"));
        }

        public Vertex Vertex { get; private set; }

        public Branch_VM BranchVM { get; private set; }

        /// <summary>
        /// GetSearchCriteria_NewBranch reads this: a branch drawn from a START vertex must end on
        /// an output, any other on an input.
        /// </summary>
        public VERTEX_POSITION Position { get; private set; }

        public double WorkspaceX_PU
        {
            get { return ProcessingUtil.GridUnitsToPixels(Vertex.X); }
        }

        public double WorkspaceY_PU
        {
            get { return ProcessingUtil.GridUnitsToPixels(Vertex.Y); }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.X).UnregisterHandler(n => n.Y);
            base.Cleanup();
        }
    }
}
