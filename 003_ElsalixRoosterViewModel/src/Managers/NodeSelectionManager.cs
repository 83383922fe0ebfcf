using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// The selected nodes of the processing workspace; a branch is drawn from each selected
    /// node of the direction it starts from.
    /// </summary>
    public class NodeSelectionManager : SelectionManager
    {
        public NodeSelectionManager()
        {
            SourceNodes = new ObservableCollection<Node_VM>();
        }

        public ObservableCollection<Node_VM> SourceNodes { get; private set; }

        /// <summary>
        /// Takes the selected nodes of the direction as the sources of the branches to draw.
        /// </summary>
        public void ResetSourceNodesCollection(CHANNEL_DIRECTION direction)
        {
            SourceNodes.Clear();
            foreach (object item in CurrentSelection)
            {
                Node_VM nodeVM = item as Node_VM;
                if (nodeVM != null && nodeVM.Direction == direction)
                {
                    SourceNodes.Add(nodeVM);
                }
            }
        }
    }

    /// <summary>
    /// The nodes shown as targets while a branch is drawn.
    /// </summary>
    public class NodeTargetManager
    {
        public NodeTargetManager()
        {
            Targets = new ObservableCollection<Node_VM>();
        }

        public ObservableCollection<Node_VM> Targets { get; private set; }

        public void Add(Node_VM nodeVM)
        {
            nodeVM.UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            Targets.Add(nodeVM);
        }

        public void RemoveAll()
        {
            foreach (Node_VM nodeVM in Targets)
            {
                nodeVM.UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
            }
            Targets.Clear();
        }
    }
}
