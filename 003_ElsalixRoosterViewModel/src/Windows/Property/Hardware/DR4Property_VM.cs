/*
 * The panel keeps two pieces of selection state: the group kind in _selectedControlGroup and a
 * control item in _selectedControl. The group's view model is looked up again from the remote's
 * ControlItemList on each read, so nothing is cached. Changing the group clears the selected
 * control. The selected control is what RemoveControl, MoveControlUp and MoveControlDown act on,
 * and what a type change is written to. The four commands are built lazily on first read and
 * reused after that.
 */
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Model_Converters = Elsalix.Rooster.ViewModel.Utility.Model_IDConverters;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Property panel of a DR4: its four control groups (logic in, logic out, analog controls, IR
    /// remotes), one shown at a time. Controls are added to and removed from the logic in group
    /// only; the logic outs take the type chosen for them.
    /// </summary>
    public class DR4Property_VM : BaseHardwareProperty_VM
    {
        #region Fields
        /// <summary>
        /// Starts on LOGIC_IN, the only group in which AddControl and RemoveControl can run.
        /// </summary>
        private DEVICE_CONTROL_GROUP _selectedControlGroup = DEVICE_CONTROL_GROUP.LOGIC_IN;
        private ControlItem_VM _selectedControl;
        private CONTROL_TYPE _selectedControlType = CONTROL_TYPE.BOOLEAN;
        private RelayCommand _addControl;
        private RelayCommand _removeControl;
        private RelayCommand _moveControlUp;
        private RelayCommand _moveControlDown;
        #endregion

        public DR4Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }

        #region Properties
        public DigitalRemote_VM DigitalRemoteVM
        {
            get { return DeviceVM as DigitalRemote_VM; }
        }

        public DEVICE_CONTROL_GROUP SelectedControlGroup
        {
            get { return _selectedControlGroup; }
            set
            {
                if (value != _selectedControlGroup)
                {
                    _selectedControlGroup = value;
                    RaisePropertyChanged("SelectedControlGroup");
                    // SelectedControlGroupVM is worked out from _selectedControlGroup and has no
                    // setter, so it is raised here to make bindings read it again.
                    RaisePropertyChanged("SelectedControlGroupVM");
                    // A control picked in the old group is not in the new group's list. Clearing
                    // it also disables RemoveControl and the move commands until a new control is
                    // picked.
                    SelectedControl = null;
                }
            }
        }

        /// <summary>
        /// The remote's group of the selected kind, with its control items.
        /// </summary>
        public DRControlGroup_VM SelectedControlGroupVM
        {
            // This is null when the remote lists no group of this kind; AddControl's can-execute
            // checks for that.
            get { return DigitalRemoteVM.ControlItemList.OfType<DRControlGroup_VM>().FirstOrDefault(g => g.Group == _selectedControlGroup); }
        }

        public ControlItem_VM SelectedControl
        {
            get { return _selectedControl; }
            set
            {
                // There is no equality check, so every set raises the change, even when the value
                // is the same.
                _selectedControl = value;
                RaisePropertyChanged("SelectedControl");
            }
        }

        /// <summary>
        /// The type of the control that AddControl adds to the logic ins, or that the selected
        /// logic out takes.
        /// </summary>
        public CONTROL_TYPE SelectedControlType
        {
            get { return _selectedControlType; }
            set
            {
                // The type is always stored, because AddControl reads it whatever the group is.
                _selectedControlType = value;
                RaisePropertyChanged("SelectedControlType");
                // The type is written to the model only for a selected logic out. For example,
                // choosing LEVEL with a logic out selected sets that control's ControlTypeID to
                // the converter's id for LEVEL.
                if (_selectedControlGroup == DEVICE_CONTROL_GROUP.LOGIC_OUT && _selectedControl != null)
                {
                    _selectedControl.Control.ControlTypeID = Model_Converters.GetControlTypeIdFromControlType(value);
                }
            }
        }
        #endregion

        #region Commands
        public RelayCommand AddControl
        {
            get
            {
                // This can run only in LOGIC_IN, and only when that group exists and has a
                // ControlList. The new control takes the ID of SelectedControlType.
                return _addControl ?? (_addControl = new RelayCommand(
                    () => SelectedControlGroupVM.ControlList.AddControl(Model_Converters.GetControlTypeIdFromControlType(SelectedControlType)),
                    () => _selectedControlGroup == DEVICE_CONTROL_GROUP.LOGIC_IN && SelectedControlGroupVM != null && SelectedControlGroupVM.ControlList != null));
            }
        }

        public RelayCommand RemoveControl
        {
            get
            {
                // This can run only in LOGIC_IN and only with a control selected.
                return _removeControl ?? (_removeControl = new RelayCommand(
                    () => _selectedControl.Control.Remove(true),
                    () => _selectedControlGroup == DEVICE_CONTROL_GROUP.LOGIC_IN && _selectedControl != null));
            }
        }

        public RelayCommand MoveControlUp
        {
            // Unlike add and remove, moving is allowed in any group, as long as a control is
            // selected.
            get { return _moveControlUp ?? (_moveControlUp = new RelayCommand(() => _selectedControl.Control.MoveUp(true), () => _selectedControl != null)); }
        }

        public RelayCommand MoveControlDown
        {
            get { return _moveControlDown ?? (_moveControlDown = new RelayCommand(() => _selectedControl.Control.MoveDown(true), () => _selectedControl != null)); }
        }
        #endregion
    }
}
