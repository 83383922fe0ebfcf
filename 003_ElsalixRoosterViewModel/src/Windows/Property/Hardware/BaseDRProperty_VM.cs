using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Base of the property panels of the remotes whose controls stand in one list (DR2, DR3, DR5):
    /// the remote's control items, the selected one, and the commands that add, remove and move
    /// the controls of the list that the remote's mode holds.
    /// </summary>
    public class BaseDRProperty_VM : BaseHardwareProperty_VM
    {
        #region Fields
        private int _selectedControlIndex = -1;
        private CONTROL_TYPE _selectedControlType = CONTROL_TYPE.BOOLEAN;
        private RelayCommand _addControl;
        private RelayCommand _removeControl;
        private RelayCommand _moveControlUp;
        private RelayCommand _moveControlDown;
        #endregion

        public BaseDRProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }

        #region Properties
        public DigitalRemote_VM DigitalRemoteVM
        {
            get { return DeviceVM as DigitalRemote_VM; }
        }

        /// <summary>
        /// The remote's control items as it shows them: the fixed ones first, then its list's.
        /// </summary>
        public ObservableCollection<ViewModelBase> ControlList
        {
            get { return DigitalRemoteVM.ControlItemList; }
        }

        public int SelectedControlIndex
        {
            get { return _selectedControlIndex; }
            set
            {
                _selectedControlIndex = value;
                RaisePropertyChanged("SelectedControlIndex");
                RaisePropertyChanged("SelectedControl");
            }
        }

        /// <summary>
        /// The control item at the selected index, or null.
        /// </summary>
        public ControlItem_VM SelectedControl
        {
            get
            {
                return _selectedControlIndex >= 0 && _selectedControlIndex < ControlList.Count
                    ? ControlList[_selectedControlIndex] as ControlItem_VM : null;
            }
            set { SelectedControlIndex = ControlList.IndexOf(value); }
        }

        /// <summary>
        /// The type of the control that AddControl adds.
        /// </summary>
        public CONTROL_TYPE SelectedControlType
        {
            get { return _selectedControlType; }
            set
            {
                _selectedControlType = value;
                RaisePropertyChanged("SelectedControlType");
            }
        }

        /// <summary>
        /// Whether the remote's mode holds a list of controls that can be added to.
        /// </summary>
        public virtual bool HasControlList
        {
            get { return true; }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Adds a control of the selected type to the mode's list while it has room.
        /// </summary>
        public RelayCommand AddControl
        {
            get
            {
                return _addControl ?? (_addControl = new RelayCommand(
                    () => DigitalRemoteVM.AddControl(SelectedControlType),
                    () => HasControlList && !DigitalRemoteVM.IsControlListFull));
            }
        }

        /// <summary>
        /// Removes the selected control, when it is one of the list's (not a fixed one).
        /// </summary>
        public RelayCommand RemoveControl
        {
            get
            {
                return _removeControl ?? (_removeControl = new RelayCommand(
                    () => SelectedControl.Control.Remove(true),
                    () => SelectedControl != null && SelectedControlIndex >= DigitalRemoteVM.FirstVariableControlPosition));
            }
        }

        public RelayCommand MoveControlUp
        {
            get
            {
                return _moveControlUp ?? (_moveControlUp = new RelayCommand(
                    () => SelectedControl.Control.MoveUp(true),
                    () => SelectedControl != null && SelectedControlIndex > DigitalRemoteVM.FirstVariableControlPosition));
            }
        }

        public RelayCommand MoveControlDown
        {
            get
            {
                return _moveControlDown ?? (_moveControlDown = new RelayCommand(
                    () => SelectedControl.Control.MoveDown(true),
                    () => SelectedControl != null && SelectedControlIndex >= DigitalRemoteVM.FirstVariableControlPosition
                        && SelectedControlIndex < ControlList.Count - 1));
            }
        }
        #endregion
    }
}
