/*
 * Edits the control list of a digital remote whose mode is a DR2_CONTROL_MODE, and lets the whole
 * list be dragged. The constructor copies the device's ControlMode into this view model and keeps
 * it in step through a PropertyObserver. Writes to ControlMode go back to the device, clear the
 * selection and recompute the "Enable All" state. The _controlEnableIgnore flag keeps
 * AreAllControlsEnabled and the per-control enable values apart: a user flip of the header is
 * pushed to every control, while internal recomputation sets the header without pushing. Relay
 * commands add toggle or command controls (fewer than 20, in ListOfBools mode only), move the
 * selected control and push every control to the baseline.
 */
using System.Collections.Specialized;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using System.Windows.Input;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    public class DR2ControlProperty_VM : BaseDRControlProperty_VM, IDragSource, IDragDropBehavior
    {
        #region Fields

        /// <summary>
        /// Holds the observer that relays device ControlMode changes into this view model; it stays
        /// null when the device is not a DigitalRemote_VM.
        /// </summary>
        private readonly PropertyObserver<DigitalRemote_VM> _observer;
        private DeviceControl _deviceControl;
        private DigitalRemote_VM _digitalRemoteVM;
        private DR2_CONTROL_MODE _controlMode;
        private int _selectedControlIndex;
        private ControlItem_VM _selectedControlItem;
        private bool _areAllControlsEnabled;
        private bool _isPresetDragInProgress;
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;
        private RelayCommand _addToggleControlCommand;
        private RelayCommand _addCommandControlCommand;
        private RelayCommand _moveControlUp;
        private RelayCommand _moveControlDown;
        private RelayCommand _updateAllControlsInBaseline;
        /// <summary>
        /// Re-entrancy guard: while true, ReevaluateControlEnableAll returns at once, and a change
        /// to AreAllControlsEnabled is not pushed down to the controls.
        /// </summary>
        private bool _controlEnableIgnore;
        private ElsalixCursorType _addToPresetCursorType = ElsalixCursorType.AddStoredPreset;


        #endregion  // Fields

        #region Constructor

        public DR2ControlProperty_VM(Device_VM deviceVM) : base(deviceVM)
        {
            // Indexes the first control of the first control group, so the device must have at
            // least one group with at least one control, or this throws.
            _deviceControl = this.DeviceVM.Device.DeviceControlGroups[0][0];

            // The as cast yields null for any other Device_VM type; then ControlMode keeps its
            // default and no observer is registered.
            _digitalRemoteVM = deviceVM as DigitalRemote_VM;

            if (_digitalRemoteVM != null)
            {
                // If the device's mode equals the enum's default value, the setter sees no change
                // and does nothing, so no recomputation runs from this line.
                this.ControlMode = (DR2_CONTROL_MODE)_digitalRemoteVM.ControlMode;

                _observer = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                    .RegisterHandler(n => n.ControlMode, n =>
                    {
                        // The setter writes the mode back to the device; if that write raises a
                        // ControlMode change that the observer relays, the setter's equality check
                        // ends the round trip.
                        this.ControlMode = (DR2_CONTROL_MODE)n.ControlMode;
                    });
            }

            //Watch the connectedControlItemList and call ReevaluateControlEnableAll every time an element is added or removed.
            DigitalRemoteVM.ControlItemList.CollectionChanged += ControlItemList_CollectionChanged;

            this.HelpTopicID = 1417;
        }


        /// <summary>
        /// Event handler that acts like SelectedIndexChanged to handle when a user presses up/down keys or presets load the ConnectedControlIndex memeber 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlItemList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change the list reports recomputes the header; for example, removing the only
            // disabled control turns "Enable All" on.
            this.ReevaluateControlEnableAll();
        }

        #endregion  // Constructor

        #region Properties

        public DR2_CONTROL_MODE ControlMode
        {
            get { return _controlMode; }
            set
            {
                if (value != _controlMode)
                {
                    _controlMode = value;

                    // The guard goes up before the device write, so that any list change or enable
                    // update triggered by the mode change is not evaluated against the
                    // half-changed state.
                    _controlEnableIgnore = true;

                    _digitalRemoteVM.ControlMode = (uint)_controlMode;

                    this.RaisePropertyChanged("ControlMode");

                    // The selection is cleared on every mode change; an index of -1 disables both
                    // move commands as long as FirstVariableControlPosition is zero or more.
                    this.SelectedControlItem = null;
                    this.SelectedControlIndex = -1;

                    _controlEnableIgnore = false;

                    // A single recomputation after the guard comes down replaces any that were
                    // skipped during the change.
                    ReevaluateControlEnableAll();
                }
            }
        }

        public int SelectedControlIndex
        {
            get
            {
                return _selectedControlIndex;
            }
            set
            {
                _selectedControlIndex = value;
                // Raised on every set; the move commands' can-execute checks read this index, not
                // SelectedControlItem.
                this.RaisePropertyChanged("SelectedControlIndex");
            }
        }

        public ControlItem_VM SelectedControlItem
        {
            get
            {
                return _selectedControlItem;
            }
            set
            {
                _selectedControlItem = value;
                this.RaisePropertyChanged("SelectedControlItem");
            }
        }



        /// <summary>
        /// Cheap fake binding to be the "Enable All" button mirror the checkbox in the list header 
        /// </summary>
        public bool AreAllControlsEnabled
        {
            get { return _areAllControlsEnabled; }
            set
            {
                if (_areAllControlsEnabled != value)
                {
                    _areAllControlsEnabled = value;
                    this.RaisePropertyChanged("AreAllControlsEnabled");

                    //if the "Enabled All" is flipped by the user then run the calculation on controls.  
                    //If this was turned on programatically (flipped all items) then ignore.
                    if (!_controlEnableIgnore)
                    {
                        // Only a change made while the guard is down reaches the controls, so a
                        // header value written by ReevaluateControlEnableAll never overwrites the
                        // per-control values.
                        ResetEnableOnAllControls();
                    }

                }
            }
        }

        public bool IsPresetDragInProgress
        {
            get
            {
                return _isPresetDragInProgress;
            }
            set
            {
                _isPresetDragInProgress = value;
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

        #region Commands

        //Command associated with AddToggle button
        public ICommand AddToggleControl
        {
            get { return _addToggleControlCommand
                    ?? (_addToggleControlCommand = new RelayCommand(doAddToggleControl, canAddToggleControl)); }
        }

        private void doAddToggleControl()
        {
            DigitalRemoteVM.AddControl(CONTROL_TYPE.BOOLEAN);
        }

        private bool canAddToggleControl()
        {
            // Adding is offered only while fewer than 20 controls exist and the mode is
            // ListOfBools; at 20 controls, or in any other mode, the command is disabled.
            return DigitalRemoteVM.ControlItemList.Count < 20 &&
                ControlMode == DR2_CONTROL_MODE.ListOfBools;
        }


        public ICommand AddCommandControl
        {
            get 
            { 
                return _addCommandControlCommand
                  ?? (_addCommandControlCommand = new RelayCommand(doAddCommandControl, canAddCommandControl)); 
            }
        }

        private void doAddCommandControl()
        {
            DigitalRemoteVM.AddControl(CONTROL_TYPE.COMMAND);
        }

        private bool canAddCommandControl()
        {
            // Uses the same count limit and mode as adding a toggle.
            return DigitalRemoteVM.ControlItemList.Count < 20 &&
                ControlMode == DR2_CONTROL_MODE.ListOfBools;
        }

        public ICommand MoveControlUp
        {
            get { return _moveControlUp
                    ?? (_moveControlUp = new RelayCommand(doMoveControlUp, canMoveControlUp)); }
        }

        private void doMoveControlUp()
        {
            // The selected item is null after a mode change clears it, and then nothing moves.
            if (this.SelectedControlItem != null)
            {
                this.SelectedControlItem.Control.MoveUp(true);
            }
        }

        private bool canMoveControlUp()
        {
            // Up is allowed from the position after FirstVariableControlPosition through the last
            // item; with a first variable position of 1 and 5 items, indexes 2 to 4 can move up
            // and index 1 cannot.
            return SelectedControlIndex > DigitalRemoteVM.FirstVariableControlPosition
                  && SelectedControlIndex < DigitalRemoteVM.ControlItemList.Count;
        }

        public ICommand MoveControlDown
        {
            get { return _moveControlDown
                    ?? (_moveControlDown = new RelayCommand(doMoveControlDown, canMoveControlDown)); }
        }

        private void doMoveControlDown()
        {
            if (this.SelectedControlItem != null)
            {
                this.SelectedControlItem.Control.MoveDown(true);
            }
        }

        private bool canMoveControlDown()
        {
            // Down is allowed from FirstVariableControlPosition through the second-last item; with
            // a first variable position of 1 and 5 items, indexes 1 to 3 can move down, since 4 is
            // last.
            return SelectedControlIndex >= DigitalRemoteVM.FirstVariableControlPosition
                  && SelectedControlIndex < DigitalRemoteVM.ControlItemList.Count - 1;
        }

        public ICommand UpdateAllControlsInBaseline
        {
            get
            {
                return _updateAllControlsInBaseline
                  ?? (_updateAllControlsInBaseline = new RelayCommand(doUpdateAllControlsInBaseline, canUpdateAllControlsInBaseline));
            }
        }

        private void doUpdateAllControlsInBaseline()
        {
            // Runs each item's own baseline command in list order, passing a null parameter.
            foreach(ControlItem_VM control in DigitalRemoteVM.ControlItemList)
            {
                control.UpdateControlInBaseline.Execute(null);
            }
        }

        private bool canUpdateAllControlsInBaseline()
        {
            // Always available; with an empty list the loop simply does nothing.
            return true;
        }
        #endregion  // Commands

        #region Methods

        public void ResetEnableOnAllControls()
        {
            PresentationHelper.ShowBusyCursor(() =>
            {
                // While the guard is up, any ReevaluateControlEnableAll reached through an item's
                // enable change returns early instead of recomputing the header from a partly
                // updated list.
                _controlEnableIgnore = true;
                foreach (ControlItem_VM control in DigitalRemoteVM.ControlItemList)
                {
                    // Every control receives the header's current value, so turning "Enable All"
                    // off disables all of them.
                    control.ControlEnableVM.Value = AreAllControlsEnabled;
                }
                _controlEnableIgnore = false;
            });

        }

        //Enable "Enable All" if all control list items are enabled. 
        public void ReevaluateControlEnableAll()
        {
            // Skipped during a mode change, which recomputes once afterward, and during a bulk
            // enable, after which every control already matches the header.
            if (_controlEnableIgnore)
            {
                return;
            }

            bool evaluateAllVal = true;

            // An empty list counts as not all enabled, so "Enable All" shows off when there are no
            // controls.
            if (DigitalRemoteVM.ControlItemList.Count > 0)
            {
                foreach (ControlItem_VM control in DigitalRemoteVM.ControlItemList)
                {
                    // Null items and items without a ControlEnableVM are passed over as if
                    // enabled; values true, false, true stop the loop at the second item with a
                    // false result.
                    if (control != null && control.ControlEnableVM != null && control.ControlEnableVM.Value == false)
                    {
                        evaluateAllVal = false;
                        break;
                    }
                }
            }
            else
            {
                evaluateAllVal = false;
            }

            //ignore the result of this being set if from internal invocations
            _controlEnableIgnore = true;
            // The guard around this write keeps the setter from calling ResetEnableOnAllControls,
            // which for a false result would disable every control.
            AreAllControlsEnabled = evaluateAllVal;
            _controlEnableIgnore = false;

        }

        public override void UpdateControlEnables()
        {
            // Satisfies the base-class hook with the same header recomputation.
            ReevaluateControlEnableAll();
        }
        #endregion  //Methods

        #region DnD implementation

        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            //set the DnD cursor and display name
            dragSourceInfo.Operation = DragDropOp.Link;
            // The cursor comes straight from the enum, not from AddToPresetCursorType.
            dragSourceInfo.CursorType = ElsalixCursorType.AddStoredPreset;
            dragSourceInfo.Name = "Control";

            //create ControlList out of target control
            ControlList newControlList = new ControlList();

            foreach (ControlItem_VM control in DigitalRemoteVM.ControlItemList)
            {
                // Controls are added in list order; an empty list still starts a drag, carrying an
                // empty ControlList.
                newControlList.Add(control.Control);
            }

            dragSourceInfo.Data = newControlList;

            //Highlight target outputs green
            this.DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;

            this.IsPresetDragInProgress = true;

            //propogate a drag drop start UI message
            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = newControlList;
            // Listeners receive the same list object that became the drag data.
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
            // A null Parameter marks the end of the drag on the same token that carries the list
            // at the start.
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
                // Stored and raised only when the value actually changes.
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
