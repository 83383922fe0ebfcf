using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Messaging;
using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using System.Collections.ObjectModel;
using Model_Converters = Elsalix.Rooster.ViewModel.Utility.Model_IDConverters;
using ViewModel_Converters = Elsalix.Rooster.ViewModel.Utility.Model_ParamConverters;
using System.Collections.Specialized;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// View model for a wall remote. Which controls it shows depends on both the model and the
    /// selected control mode, so the list is rebuilt whenever the mode changes.
    /// </summary>
    public class DigitalRemote_VM : Device_VM
    {
        #region Members
        public ObservableCollection<ViewModelBase> ControlItemList { get; set; }
        public ObservableCollection<Port_VM> IONodes { get; set; }
        private readonly PropertyObserver<DR> _observerDRDevice;
        private PropertyObserver<DR6> _observerDR6;
        private readonly PropertyObserver<DeviceControl> _observerDeviceControl;
        #endregion

        #region Fields
        private DeviceControl _deviceControl;
        private ControlList _controlList;
        private const uint _controlGroupIndex_LogicIn = 0;
        private const uint _controlGroupIndex_LogicOut = 1;
        private const uint _controlGroupIndex_AnalogControls = 2;
        private const uint _controlGroupIndex_IRRemotes = 3;
        /// <summary>
        /// Public copies of the group indexes as int, so callers can index without casting the uint
        /// constants.
        /// </summary>
        public int ControlGroupIndex_LogicIn = (int)_controlGroupIndex_LogicIn;
        public int ControlGroupIndex_LogicOut = (int)_controlGroupIndex_LogicOut;
        public int ControlGroupIndex_AnalogControls = (int)_controlGroupIndex_AnalogControls;
        public int ControlGroupIndex_IRRemotes = (int)_controlGroupIndex_IRRemotes;
        /// <summary>
        /// Count of fixed items placed ahead of the mode-specific controls; model list indexes are
        /// shifted by this to get display indexes.
        /// </summary>
        private int _controlListOffset;
        private uint _controlMode;
        private FONT_FAMILY _fontFamily;
        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the DigitalRemote_VM class.
        /// </summary>
        public DigitalRemote_VM(DEVICE_MODEL model, Port_VM port, Elsalix.Rooster.Model.Device device)
            : base(model, port, device, device)
        {
            Family = FAMILY_TYPE.DR;
            ControlItemList = new ObservableCollection<ViewModelBase>();
            IONodes = new ObservableCollection<Port_VM>();
            if (model != DEVICE_MODEL.DEFAULT && device != null)
            {
                if (model == DEVICE_MODEL.DR6)
                {
                    // Sets the resource flag from the current value before observing, so the view
                    // is right even if the value never changes.
                    deviceEnabledChanged((Device as Rooster.Model.DR6).DeviceEnabled);
                    _observerDR6 = new PropertyObserver<DR6>(Device as Rooster.Model.DR6)
                       .RegisterHandler(n => n.DeviceEnabled, n =>
                       {
                           deviceEnabledChanged(n.DeviceEnabled);
                       });
                    // A DR6 has no control groups here, so none of the control, font or mode setup
                    // below applies to it.
                    return;
                }

                // Since there is a single instance of each list for a device that refers only once to a preset list, we went ahead and added pointers to those lists
                _deviceControl = device.DeviceControlGroups[_controlGroupIndex_LogicIn][0];


                // DR4 and DR5 are left out of font handling, so FontFamily keeps its default for
                // them.
                if (model != DEVICE_MODEL.DR4 && model != DEVICE_MODEL.DR5)
                {
                    // do the font family //
                    FontFamily = ViewModel_Converters.ModelFontFamily_ToFontFamily(DR.FontFamily);

                    // setup font family observer
                    _observerDRDevice = new PropertyObserver<DR>(DR)
                        .RegisterHandler(n => n.FontFamily, n =>
                        {
                            FontFamily = ViewModel_Converters.ModelFontFamily_ToFontFamily(n.FontFamily);
                        });
                }

                // only setup if the device control is not null
                if (_deviceControl != null)
                {
                    // The mode is stored directly and the control list is built for the first
                    // time here, so a starting mode equal to the default of 0 is built as well.
                    _controlMode = _deviceControl.SelectedModeIndex;
                    repopulateControlItemList();

                    // there is only one mode active at a time. init to the model's value
                    _observerDeviceControl = new PropertyObserver<DeviceControl>(_deviceControl)
                        .RegisterHandler(n => n.SelectedModeIndex, n =>
                        {
                            ControlMode = n.SelectedModeIndex;
                        });
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Unregisters every observer that was created, then cleans up the control view models,
        /// including those held inside groups, before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_observerDRDevice != null)
            {
                _observerDRDevice.UnregisterHandler(n => n.FontFamily);
            }

            if (_observerDR6 != null)
            {
                _observerDR6.UnregisterHandler(n => n.DeviceEnabled);
            }

            if(_observerDeviceControl != null)
            {
                _observerDeviceControl.UnregisterHandler(n => n.SelectedModeIndex);
            }

            if (_controlList != null)
            {
                _controlList.CollectionChanged -= onControlListChanged;
            }

            // this could be either a control item or group.
            // clean them all up
            foreach (var item in ControlItemList)
            {
                if (item is ControlItem_VM)
                {
                    (item as ControlItem_VM).Cleanup();
                }
                else if (item is DRControlGroup_VM)
                {
                    // Groups are not cleaned up as a whole; each control inside them is cleaned up
                    // one by one.
                    foreach (var i in (item as DRControlGroup_VM).ControlItemList)
                    {
                        i.Cleanup();
                    }
                }
            }

            base.Cleanup();
        }

        /// <summary>
        /// Invoke the command to close all dialogs
        /// </summary>
        // NOTE: the message send is a sync message
        //       so this method execution will be blocked
        //       until the main code has run the command
        public override void CloseAllDialogs()
        {
            // Each control window is closed by its own synchronous message, so every window is
            // closed by the time this returns.
            base.CloseAllDialogs();

            // this could be either a control item or group.
            // clean them all up
            foreach (var item in ControlItemList)
            {
                if (item is ControlItem_VM)
                {
                    var message = new MessagingPayload { Parameter = item as ControlItem_VM };
                    VMLocator.MainStatic.PropertyWinMessenger.Send(message, "Close Hardware Control Window");
                }
                else if (item is DRControlGroup_VM)
                {
                    foreach (var i in (item as DRControlGroup_VM).ControlItemList)
                    {
                        var message = new MessagingPayload { Parameter = i };
                        VMLocator.MainStatic.PropertyWinMessenger.Send(message, "Close Hardware Control Window");
                    }
                }
            }
        }
        #endregion

        #region Public properties

        public DR DR
        {
            get
            {
                return _device as DR;
            }
        }

        /// <summary>
        /// The position in the ControlItemList of the first of the variable number of controls.
        /// </summary>
        public int FirstVariableControlPosition
        {
            get
            {
                return _controlListOffset;
            }
        }

        /// <summary>
        /// True when the mode's list of controls holds as many as it can.
        /// </summary>
        public bool IsControlListFull
        {
            get { return _controlList != null && _controlList.Capacity > 0 && _controlList.Count >= _controlList.Capacity; }
        }

        /// <summary>
        /// Two-way link with the device control. A change from the view is written to the model
        /// only when it differs, and the model observer then sees an equal value, so the update
        /// does not loop back. Every real change rebuilds the displayed list.
        /// </summary>
        public uint ControlMode
        {
            get { return _controlMode; }
            set
            {
                if (value != _controlMode)
                {
                    _controlMode = value;
                    // Relies on _deviceControl being set, so the mode must only change on models
                    // that have a logic-in device control.
                    if (_controlMode != _deviceControl.SelectedModeIndex)
                        _deviceControl.SelectedModeIndex = _controlMode;
                    repopulateControlItemList();
                    RaisePropertyChanged("ControlMode");
                }
            }
        }

        /// <summary>
        /// Stored as the view font type and converted to the model type when written back. The
        /// write is skipped when the model already matches, which stops the observer from echoing
        /// the change.
        /// </summary>
        public FONT_FAMILY FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (value != _fontFamily)
                {
                    _fontFamily = value;
                    var f = ViewModel_Converters.FontFamily_ToModelFontFamily(_fontFamily);
                    if (f != DR.FontFamily)
                        DR.FontFamily = f;
                    RaisePropertyChanged("FontFamily");
                }
            }
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Adds to the current mode's list only; the view list is updated through
        /// onControlListChanged. Needs a mode that has a list, because _controlList is null
        /// otherwise.
        /// </summary>
        public void AddControl(CONTROL_TYPE controlType)
        {
            _controlList.AddControl(Model_Converters.GetControlTypeIdFromControlType(controlType));
        }


        /// <summary>
        /// Handler for the Control List Changed event
        /// </summary>
        private void onControlListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Need this because this can get called from a non-UI thread
            Elsalix.ElsalixFrame.Utilities.WPFThreadingHelper.InvokeIfRequired(() =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                {
                    // Model indexes are shifted past the fixed leading items. For example, with
                    // two fixed items and a model insert at 0, the view inserts at 2.
                    int index = e.NewStartingIndex + _controlListOffset;
                    foreach (Control newItem in e.NewItems)
                    {
                        // Since the items are ordered for the DR4, we can't just add to the end of the list, as the order the new items
                        // are added to the model list is not the order they should be in within the device.
                        // They need to inserted at the index provided by ControlSortProps.SortOrderId
                        if (Model == DEVICE_MODEL.DR4 || Model == DEVICE_MODEL.DR5)
                        {
                            ControlItemList.Insert(index++, new PinControlItem_VM(newItem, this, true));
                        }
                        else
                        {
                            ControlItemList.Insert(index++, new ControlItem_VM(newItem, this, true));
                        }
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    int index = e.OldStartingIndex + _controlListOffset;
                    foreach (Control oldItem in e.OldItems)
                    {
                        // The index is not advanced after a removal: each RemoveAt shifts the next
                        // item down into the same slot.
                        ControlItemList.RemoveAt(index);
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Move && e.NewItems != null)
                {
                    int newIndex = e.NewStartingIndex + _controlListOffset;
                    int oldIndex = e.OldStartingIndex + _controlListOffset;
                    foreach (Control movedItem in e.NewItems)
                    {
                        // Items are moved one by one, assuming the moved block stays in order.
                        ControlItemList.Move(oldIndex++, newIndex++);
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    // On reset the displayed list is rebuilt from the model, keeping the fixed
                    // leading items and their offset.
                    repopulateControlItemList();
                }
            });
        }

        /// <summary>
        /// Cleans up every control view model, including those held in groups, before clearing, so
        /// no item is left behind still subscribed.
        /// </summary>
        private void clearControlItemList()
        {
            foreach (var item in ControlItemList)
            {
                if (item is ControlItem_VM)
                {
                    (item as ControlItem_VM).Cleanup();
                }
                else if (item is DRControlGroup_VM)
                {
                    foreach (var i in (item as DRControlGroup_VM).ControlItemList)
                    {
                        i.Cleanup();
                    }
                }
            }
            ControlItemList.Clear();
        }

        private void repopulateControlItemList()
        {
            if (_controlList != null)
            {
                // Detaches from the old list before it is replaced, so changes to a list that is
                // no longer shown are not applied to this view.
                _controlList.CollectionChanged -= onControlListChanged;
            }

            clearControlItemList();

            // determine which list to use. each model and mode combination is different.
            if (Model == DEVICE_MODEL.DR2 && (DR2_CONTROL_MODE)_controlMode == DR2_CONTROL_MODE.ListOfBools)
            {
                if (_deviceControl.Controls.Count > 0)
                {
                    _controlList = _deviceControl.Controls[0];
                }
            }
            else if (Model == DEVICE_MODEL.DR3)
            {
                if ((DR3_CONTROL_MODE)_controlMode == DR3_CONTROL_MODE.LevelAndListOfBools)
                {
                    if (_deviceControl.Controls.Count > 1)
                    {
                        _controlList = _deviceControl.Controls[1];
                    }
                }
                else if ((DR3_CONTROL_MODE)_controlMode == DR3_CONTROL_MODE.ListOfLevels)
                {
                    if (_deviceControl.Controls.Count > 0)
                    {
                        _controlList = _deviceControl.Controls[0];
                    }
                }
                else
                {
                    _controlList = null;
                }
            }
            else if (Model == DEVICE_MODEL.DR5)
            {
                if (_deviceControl.Controls.Count > 0)
                {
                    _controlList = _deviceControl.Controls[0];
                }
            }
            else
            {
                _controlList = null;
            }

            // add items to the control list first. this is the first part of the list of displayed items
            if (Model == DEVICE_MODEL.DR1)
            {
                if (_deviceControl.Controls.Count > 0 && _deviceControl.Controls[0].Count > 0 && _deviceControl.Controls[0][0] != null)
                {
                    ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this, true));
                }
            }
            else if (Model == DEVICE_MODEL.DR2 && (DR2_CONTROL_MODE)_controlMode == DR2_CONTROL_MODE.Select)
            {
                if (_deviceControl.Controls.Count > 0 && _deviceControl.Controls[0].Count > 0 && _deviceControl.Controls[0][0] != null)
                {
                    ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this, true));
                }
            }
            else if (Model == DEVICE_MODEL.DR3)
            {
                if ((DR3_CONTROL_MODE)_controlMode == DR3_CONTROL_MODE.LevelAndSelect)
                {
                    if (_deviceControl.Controls.Count > 1
                    && _deviceControl.Controls[0].Count > 0 && _deviceControl.Controls[1].Count > 0
                    && _deviceControl.Controls[0][0] != null && _deviceControl.Controls[1][0] != null)
                    {
                        ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this, true));
                        ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[1][0], this, true));
                    }
                }
                else if ((DR3_CONTROL_MODE)_controlMode == DR3_CONTROL_MODE.LevelAndListOfBools)
                {
                    if (_deviceControl.Controls.Count > 0
                        && _deviceControl.Controls[0].Count > 0
                        && _deviceControl.Controls[0][0] != null)
                    {
                        ControlItemList.Add(new ControlItem_VM(_deviceControl.Controls[0][0], this, true));
                    }
                }
            }
            else if (Model == DEVICE_MODEL.DR4)
            {
                // DR4 shows one group view model for each of the four control groups, indexed 0 to
                // 3 as in the group constants.
                ControlItemList.Add(new DRControlGroup_VM(DEVICE_CONTROL_GROUP.LOGIC_IN, this, Device.DeviceControlGroups[0][0]));
                ControlItemList.Add(new DRControlGroup_VM(DEVICE_CONTROL_GROUP.LOGIC_OUT, this, Device.DeviceControlGroups[1][0]));
                ControlItemList.Add(new DRControlGroup_VM(DEVICE_CONTROL_GROUP.ANALOG_CONTROL_IN, this, Device.DeviceControlGroups[2][0]));
                ControlItemList.Add(new DRControlGroup_VM(DEVICE_CONTROL_GROUP.IR_REMOTES, this, Device.DeviceControlGroups[3][0]));

            }
            // Has to be recorded before the mode-specific controls are added, so it counts only
            // the fixed items.
            _controlListOffset = ControlItemList.Count;

            if (_controlList != null)
            {
                // now add the mode specific ones
                foreach (var controlModel in _controlList)
                {
                    // Since the items are ordered for the DR4, we can't just add to the end, as the order the new items
                    // are added to the model list is not the order they should be in within the device.
                    // They need to inserted at the index provided by ControlSortProps.SortOrderId
                    if (Model == DEVICE_MODEL.DR4 || Model == DEVICE_MODEL.DR5)
                    {
                        ControlItemList.Add(new PinControlItem_VM(controlModel, this, true));
                    }
                    else
                    {
                        ControlItemList.Add(new ControlItem_VM(controlModel, this, true));
                    }
                }

                // Subscribed only after the initial fill, so the items added above are not also
                // added by the handler.
                _controlList.CollectionChanged += onControlListChanged;
            }
        }

        private void deviceEnabledChanged(bool enabled)
        {
            // A disabled DR6 is shown as exceeding resources.
            IsResourcesExceeded = !enabled;
        }
        #endregion
    }
}
