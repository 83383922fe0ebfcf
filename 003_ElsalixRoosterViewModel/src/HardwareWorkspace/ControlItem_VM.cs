using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A control of a device's control list: its name, type and enable, renamed, retyped,
    /// moved and removed through the Model's Control.
    /// </summary>
    public class ControlItem_VM : Controllable_VM
    {
        #region Fields
        private readonly Control _control;
        private readonly PropertyObserver<Control> _observerControl;
        private CONTROL_TYPE _type;
        private RelayCommand _updateControlInBaseline;
        private RelayCommand _removeControl;
        private DynamicSelector_VM _dynamicSelectorVM;
        #endregion

        /// <summary>
        /// isSelectable is true for the items of a device's control list in the hardware
        /// workspace; the other views (web pages, a RAD27's USB status) show a control only.
        /// </summary>
        public ControlItem_VM(Control control, Device_VM deviceVM, bool isSelectable)
            : base(control.Value)
        {
            _control = control;
            DeviceVM = deviceVM;
            IsSelectable = isSelectable;
            NameVM = new Name_VM(control);
            _type = Model_IDConverters.GetControlTypeFromControlTypeId(control.ControlTypeID);
            if (control.Enabled != null)
            {
                ControlEnableVM = new Bool_VM(control.Enabled);
            }
            _observerControl = new PropertyObserver<Control>(control)
                .RegisterHandler(n => n.ControlTypeID, n => Type = Model_IDConverters.GetControlTypeFromControlTypeId(n.ControlTypeID));
            if (Controllable != null)
            {
                Controllable.ControlLinks.CollectionChanged += onControlLinksChanged;
            }
        }

        #region Properties
        /// <summary>
        /// The selections of a selector control, made on first read.
        /// </summary>
        public DynamicSelector_VM DynamicSelectorVM
        {
            get
            {
                if (_dynamicSelectorVM == null)
                {
                    _dynamicSelectorVM = new DynamicSelector_VM(_control);
                }
                return _dynamicSelectorVM;
            }
        }

        public Control Control
        {
            get { return _control; }
        }

        public Device_VM DeviceVM { get; private set; }

        public bool IsSelectable { get; private set; }

        public Name_VM NameVM { get; private set; }

        public CONTROL_TYPE Type
        {
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    _type = value;
                    RaisePropertyChanged("Type");
                    if (_type != Model_IDConverters.GetControlTypeFromControlTypeId(_control.ControlTypeID))
                    {
                        _control.ControlTypeID = Model_IDConverters.GetControlTypeIdFromControlType(_type);
                    }
                }
            }
        }

        /// <summary>
        /// The control's Enabled parameter; null for a control without one.
        /// </summary>
        public Bool_VM ControlEnableVM { get; private set; }

        public bool EnabledIsValid
        {
            get { return _control.Enabled != null; }
        }

        /// <summary>
        /// The mode of the device control the control belongs to.
        /// </summary>
        public DEVICE_CONTROL_MODE DeviceControlMode
        {
            get { return Model_IDConverters.GetDeviceControlMode(_control.ParentDeviceControl); }
        }

        public bool LabelIsValid
        {
            get { return _control.Label != null; }
        }

        public bool IsThirdPartyControl
        {
            get { return _control.IsThirdParty; }
        }

        public bool IsDynamicSelector
        {
            get { return _control.Value != null && _control.Value.IsDynamicSelector; }
        }

        /// <summary>
        /// True while the control's value is the source or target of a link.
        /// </summary>
        public bool IsLinked
        {
            get { return Controllable != null && Controllable.ControlLinks.Count > 0; }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Puts the control in the configuration's baseline preset.
        /// </summary>
        public ICommand UpdateControlInBaseline
        {
            get
            {
                return _updateControlInBaseline
                    ?? (_updateControlInBaseline = new RelayCommand(() => VMLocator.ConfigurationStatic.ConfigManager.PresetManager.UpdateControlInBaseline(_control)));
            }
        }

        /// <summary>
        /// Removes the control from its list.
        /// </summary>
        public ICommand RemoveControl
        {
            get { return _removeControl ?? (_removeControl = new RelayCommand(() => _control.Remove(true))); }
        }
        #endregion

        private void onControlLinksChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("IsLinked");
        }

        public override void Cleanup()
        {
            _observerControl.UnregisterHandler(n => n.ControlTypeID);
            if (Controllable != null)
            {
                Controllable.ControlLinks.CollectionChanged -= onControlLinksChanged;
            }
            if (ControlEnableVM != null)
            {
                ControlEnableVM.Cleanup();
            }
            NameVM.Cleanup();
            if (_dynamicSelectorVM != null)
            {
                _dynamicSelectorVM.Cleanup();
            }
            base.Cleanup();
        }
    }
}
