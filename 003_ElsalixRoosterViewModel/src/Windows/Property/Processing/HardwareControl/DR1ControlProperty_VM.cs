/*
 * Lets the property view of a digital remote serve as a drag source that offers all of the
 * remote's controls as one list. StartDrag gathers the Control of each item in the base class's
 * DigitalRemoteVM.ControlItemList into a new ControlList. It hands that list to the drag
 * infrastructure, sets the highlight and the drag-in-progress flag, and broadcasts the same list
 * on the "Drag Drop State Change" messenger token. EndDrag reverses the highlight and the flag,
 * then broadcasts a null parameter on that token.
 */
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.BridaNix.Utilities;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Has no edit commands of its own; it only adds drag-source behaviour on top of the base
    /// control property view model.
    /// </summary>
    public class DR1ControlProperty_VM : BaseDRControlProperty_VM, IDragSource, IDragDropBehavior
    {
        #region Fields

        /// <summary>
        /// Bound state telling the view that a drag of this remote's controls is under way;
        /// StartDrag sets it and EndDrag clears it.
        /// </summary>
        private bool _isPresetDragInProgress;
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;
        /// <summary>
        /// Starts as AddStoredPreset; StartDrag takes its drag cursor from the enum value directly,
        /// not from this property.
        /// </summary>
        private ElsalixCursorType _addToPresetCursorType = ElsalixCursorType.AddStoredPreset;

        #endregion  // Fields

        #region Constructor

        public DR1ControlProperty_VM(Device_VM deviceVM) : base(deviceVM)
        {
            this.HelpTopicID = 1416;
        }

        #endregion  // Constructor

        #region Properties

        public bool IsPresetDragInProgress
        {
            get
            {
                return _isPresetDragInProgress;
            }
            set
            {
                _isPresetDragInProgress = value;
                // Raised on every set, even when the value is unchanged, unlike DnDHighlightState.
                this.RaisePropertyChanged("IsPresetDragInProgress");
            }
        }

        //the current cursor type in use for this device
        public ElsalixCursorType AddToPresetCursorType
        {
            get
            {
                return _addToPresetCursorType;
            }
            set
            {
                _addToPresetCursorType = value;
                this.RaisePropertyChanged("AddToPresetCursorType");
            }
        }

        #endregion  // Properties

        #region DnD implementation

        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            //set the DnD cursor and display name
            dragSourceInfo.Operation = DragDropOp.Link;
            dragSourceInfo.CursorType = ElsalixCursorType.AddStoredPreset;
            dragSourceInfo.Name = "Control";

            //create ControlList out of target control
            ControlList newControlList = new ControlList();

            // Items are added in ControlItemList order, so the dragged list keeps the view's
            // order; an empty list still starts a drag, carrying an empty ControlList.
            foreach (ControlItem_VM control in DigitalRemoteVM.ControlItemList)
            {
                newControlList.Add(control.Control);
            }

            dragSourceInfo.Data = newControlList;

            //Highlight target outputs green
            this.DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;

            this.IsPresetDragInProgress = true;

            //propogate a drag drop start UI message
            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = newControlList;
            // Listeners receive the same list object that was placed in dragSourceInfo.Data, so
            // the start message and the drag data refer to one set of controls.
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Drag Drop State Change");
        }

        /// <summary>
        /// The highlight set in StartDrag is returned here to its initial state once the drag ends.
        /// </summary>
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            this.DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;

            this.IsPresetDragInProgress = false;

            //send None mode
            MessagingPayload payload = new MessagingPayload();
            // A null Parameter is what tells listeners on this shared token that the drag ended,
            // since StartDrag always sends a non-null list.
            payload.Parameter = null;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Drag Drop State Change");
        }

        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get
            {
                return _dndHighlightState;
            }
            set
            {
                // Only a real change is stored and announced, so calling EndDrag when the state is
                // already NORMAL raises nothing.
                if (value != _dndHighlightState)
                {
                    _dndHighlightState = value;
                    this.RaisePropertyChanged("DnDHighlightState");
                }
            }
        }

        #endregion  // DnD implementation
    }
}
