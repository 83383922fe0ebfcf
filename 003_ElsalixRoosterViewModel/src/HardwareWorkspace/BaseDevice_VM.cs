using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// Base of everything that stands on a port in the hardware workspace: a device, an audio
    /// port or channel. It knows its port, its family and how it shows selection and drag and
    /// drop.
    /// </summary>
    public class BaseDevice_VM : ViewModelBase, ISelectable
    {
        #region Fields
        private Port_VM _portVM;
        private FAMILY_TYPE _family;
        private UI_DND_HIGHLIGHT_STATE _uiDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
        private UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;
        #endregion

        #region Properties
        /// <summary>
        /// The port this stands on; the HAL's holds only the HAL.
        /// </summary>
        public Port_VM PortVM
        {
            get { return _portVM; }
            set
            {
                _portVM = value;
                RaisePropertyChanged("PortVM");
            }
        }

        public FAMILY_TYPE Family
        {
            get { return _family; }
            set
            {
                _family = value;
                RaisePropertyChanged("Family");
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

        public UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }
            set
            {
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
            }
        }
        #endregion
    }
}
