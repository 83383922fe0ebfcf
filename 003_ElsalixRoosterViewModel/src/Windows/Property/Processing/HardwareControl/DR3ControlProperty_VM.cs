/*
 * Edits the control list of a digital remote whose mode is a DR3_CONTROL_MODE, and lets the whole
 * list be dragged. The mode is read from the device at construction, then kept in step through a
 * PropertyObserver; setting it here writes back to the device, clears the selection and recomputes
 * the "Enable All" header. Add commands depend on the mode: levels only in ListOfLevels with fewer
 * than 20 controls, toggles and commands only in LevelAndListOfBools with fewer than 21. The
 * _controlEnableIgnore flag lets a user flip of the header reach every control, while internal
 * recomputation sets the header silently. Other commands move the selected control and push every
 * control to the baseline.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using System.Collections.Specialized;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Messaging;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    public class DR3ControlProperty_VM : BaseDRControlProperty_VM, IDragSource, IDragDropBehavior
    {
        #region Fields

        /// <summary>
        /// Holds the observer that feeds device ControlMode changes into this view model; it stays
        /// null when the device is not a DigitalRemote_VM.
        /// </summary>
        private readonly PropertyObserver<DigitalRemote_VM> _observer;
        private DigitalRemote_VM _digitalRemoteVM;
        private DR3_CONTROL_MODE _controlMode;
        private int _selectedControlIndex;
        private ControlItem_VM _selectedControlItem;
        private bool _areAllControlsEnabled;
        private bool _isPresetDragInProgress;
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;
        private RelayCommand _addLevelControlCommand;
        private RelayCommand _addToggleControlCommand;
        private RelayCommand _addCommandControlCommand;
        private RelayCommand _moveControlUp;
        private RelayCommand _moveControlDown;
        private RelayCommand _updateAllControlsInBaseline;
        /// <summary>
        /// Guard flag: while true, ReevaluateControlEnableAll returns immediately, and a header
        /// change does not call ResetEnableOnAllControls.
        /// </summary>
        private bool _controlEnableIgnore;
        private ElsalixCursorType _addToPresetCursorType = ElsalixCursorType.AddStoredPreset;

        #endregion  // Fields

        #region Constructor

        public DR3ControlProperty_VM(Device_VM deviceVM) : base(deviceVM)
        {
            // For any Device_VM that is not a DigitalRemote_VM, this is null, the mode stays at
            // its default and nothing is observed.
            _digitalRemoteVM = deviceVM as DigitalRemote_VM;
            if (_digitalRemoteVM != null)
            {
                // When the device mode equals the enum's default, the setter treats it as
                // unchanged, so this line triggers no write-back or recomputation.
                this.ControlMode = (DR3_CONTROL_MODE)_digitalRemoteVM.ControlMode;

                // If the setter's write-back to the device raises a ControlMode change that comes
                // back through this handler, the setter's equality check stops the loop.
                _observer = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                    .RegisterHandler(n => n.ControlMode, n => { this.ControlMode = (DR3_CONTROL_MODE)n.ControlMode; });
            }

            //Watch the connectedControlItemList and call ReevaluateControlEnableAll every time an element is added or removed.
            DigitalRemoteVM.ControlItemList.CollectionChanged += ControlItemList_CollectionChanged;

            this.HelpTopicID = 1418;
        }


        /// <summary>
        /// Event handler that acts like SelectedIndexChanged to handle when a user presses up/down keys or presets load the ConnectedControlIndex memeber 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlItemList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Recomputes the header after any change the list reports, so adding a disabled
            // control turns "Enable All" off.
            this.ReevaluateControlEnableAll();
        }

        #endregion  // Constructor

        #region Properties

        public DR3_CONTROL_MODE ControlMode
        {
            get { return _controlMode; }
            set
            {
                if (value != _controlMode)
                {
                    _controlMode = value;

                    // Raised before the device write, so any list or enable notification caused by
                    // the mode change is ignored until the final recomputation.
                    _controlEnableIgnore = true;

                    _digitalRemoteVM.ControlMode = (uint)_controlMode;

                    this.RaisePropertyChanged("ControlMode");

                    // Every mode change drops the selection; an index of -1 fails both move checks
                    // whenever FirstVariableControlPosition is zero or more.
                    this.SelectedControlItem = null;
                    this.SelectedControlIndex = -1;

                    _controlEnableIgnore = false;

                    // Runs once with the guard down, covering any recomputations that were skipped
                    // during the change.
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
                // The move commands check this index, not SelectedControlItem, to decide whether
                // they can run.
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
            get
            {
                return _areAllControlsEnabled;
            }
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
                        // Reached only when the guard is down, which is the case for a header
                        // change that did not come from ReevaluateControlEnableAll or
                        // ResetEnableOnAllControls.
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

        //Command associated with AddLevel button
        public ICommand AddLevelControl
        {
            get 
            { 
                return _addLevelControlCommand
                    ?? (_addLevelControlCommand = new RelayCommand(doAddLevelControl, canAddLevelControl)); 
            }
        }

        private void doAddLevelControl()
        {
            DigitalRemoteVM.AddControl(CONTROL_TYPE.LEVEL);
        }

        private bool canAddLevelControl()
        {
            // A level can be added only in ListOfLevels mode and while fewer than 20 controls
            // exist.
            return DigitalRemoteVM.ControlItemList.Count < 20 
                && ControlMode == DR3_CONTROL_MODE.ListOfLevels;
        }

        //Command associated with AddToggle button
        public ICommand AddToggleControl
        {
            get 
            { 
                return _addToggleControlCommand
                    ?? (_addToggleControlCommand = new RelayCommand(doAddToggleControl, canAddToggleControl)); 
            }
        }

        private void doAddToggleControl()
        {
            DigitalRemoteVM.AddControl(CONTROL_TYPE.BOOLEAN);
        }

        private bool canAddToggleControl()
        {
            // Toggles use a limit of 21 and only LevelAndListOfBools mode; with 20 controls a
            // toggle can still be added, reaching 21, whereas a level cannot.
            return DigitalRemoteVM.ControlItemList.Count < 21 &&
                   ControlMode == DR3_CONTROL_MODE.LevelAndListOfBools;
        }

        //Command associated with AddCommand button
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
            // Shares the toggle's limit of 21 and its LevelAndListOfBools mode.
            return DigitalRemoteVM.ControlItemList.Count < 21
                && ControlMode == DR3_CONTROL_MODE.LevelAndListOfBools;
        }

        public ICommand MoveControlUp
        {
            get 
            { 
                return _moveControlUp
                    ?? (_moveControlUp = new RelayCommand(doMoveControlUp, canMoveControlUp)); 
            }
        }

        private void doMoveControlUp()
        {
            // Nothing moves when there is no selection, such as right after a mode change.
            if (this.SelectedControlItem != null)
            {
                this.SelectedControlItem.Control.MoveUp(true);
            }
        }

        private bool canMoveControlUp()
        {
            // Up is allowed from the position after FirstVariableControlPosition through the last
            // item; with a first variable position of 2 and 6 items, indexes 3 to 5 qualify.
            return SelectedControlIndex > DigitalRemoteVM.FirstVariableControlPosition
                && SelectedControlIndex < DigitalRemoteVM.ControlItemList.Count;
        }

        public ICommand MoveControlDown
        {
            get 
            { 
                return _moveControlDown
                    ?? (_moveControlDown = new RelayCommand(doMoveControlDown, canMoveControlDown)); 
            }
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
            // a first variable position of 2 and 6 items, indexes 2 to 4 qualify.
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
            // Executes each item's baseline command in turn, passing a null parameter.
            foreach(ControlItem_VM control in this.DigitalRemoteVM.ControlItemList)
            {
                control.UpdateControlInBaseline.Execute(null);
            }
        }

        private bool canUpdateAllControlsInBaseline()
        {
            // Always enabled; an empty list makes the command a no-op.
            return true;
        }

        #endregion  // Commands

        #region Methods

        public void ResetEnableOnAllControls()
        {
            PresentationHelper.ShowBusyCursor(() =>
            {
                // Raising the guard stops each item's enable change from recomputing the header
                // while only some items have been updated.
                _controlEnableIgnore = true;
                foreach (ControlItem_VM control in this.DigitalRemoteVM.ControlItemList)
                {
                    // Copies the header value onto every control, so "Enable All" set to true
                    // enables all of them.
                    control.ControlEnableVM.Value = AreAllControlsEnabled;
                }
                _controlEnableIgnore = false;
            });

        }

        //Enable "Enable All" if all control list items are enabled. 
        public void ReevaluateControlEnableAll()
        {
            // Returns early while a mode change or a bulk enable holds the guard; each of those
            // leaves the header correct once it finishes.
            if (_controlEnableIgnore)
            {
                return;
            }

            bool evaluateAllVal = true;

            // With no controls the header is set to false rather than true.
            if (DigitalRemoteVM.ControlItemList.Count > 0)
            {
                foreach (ControlItem_VM control in DigitalRemoteVM.ControlItemList)
                {
                    // Items that are null or have no ControlEnableVM do not count as disabled; the
                    // first false value found ends the scan.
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
            // Without the guard, a false result here would reach ResetEnableOnAllControls and
            // switch off every control.
            AreAllControlsEnabled = evaluateAllVal;
            _controlEnableIgnore = false;

        }

        public override void UpdateControlEnables()
        {
            // Fulfils the base-class hook by recomputing the header.
            ReevaluateControlEnableAll();
        }
        #endregion  //Methods

        #region DnD implementation

        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            //set the DnD cursor and display name
            dragSourceInfo.Operation = DragDropOp.Link;
            // Uses the enum value directly, not the AddToPresetCursorType property.
            dragSourceInfo.CursorType = ElsalixCursorType.AddStoredPreset;
            dragSourceInfo.Name = "Control";

            //create ControlList out of target control
            ControlList newControlList = new ControlList();

            foreach (ControlItem_VM control in DigitalRemoteVM.ControlItemList)
            {
                // The ControlList follows ControlItemList order and may be empty.
                newControlList.Add(control.Control);
            }

            dragSourceInfo.Data = newControlList;

            //Highlight target outputs green
            this.DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;

            this.IsPresetDragInProgress = true;

            //propogate a drag drop start UI message
            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = newControlList;
            // The message carries the same list object that was stored in dragSourceInfo.Data.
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
            // Listeners tell the end of the drag from its start by this null Parameter.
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
                // Only an actual change is stored and announced.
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
