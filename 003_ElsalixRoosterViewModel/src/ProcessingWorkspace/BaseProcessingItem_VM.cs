using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// Base of what the processing workspace shows (blocks, branches, vertices, nodes): how it
    /// shows selection and drag and drop.
    /// </summary>
    public class BaseProcessingItem_VM : ViewModelBase, ISelectable
    {
        private UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;
        private UI_DND_HIGHLIGHT_STATE _uiDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;

        public UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }
            set
            {
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
            }
        }

        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return _uiDnDHighlightState; }
            set
            {
                _uiDnDHighlightState = value;
                RaisePropertyChanged("UIDnDHighlightState");
            }
        }
    }
}
