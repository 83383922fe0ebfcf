using System.Collections.ObjectModel;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// One of the HAL's logic inputs, relay outputs or IR inputs: a device control whose mode
    /// (SelectedModeIndex) the property panels set, with the control items of that mode.
    /// </summary>
    public class LogicRelayIO_VM : Device_VM
    {
        private readonly PropertyObserver<DeviceControl> _observerDeviceControl;
        private LOGICIN_CONTROL_MODE _controlMode;

        public LogicRelayIO_VM(DEVICE_MODEL model, FAMILY_TYPE family, DeviceControl deviceControl)
            : base(model, null, null, null)
        {
            Family = family;
            DeviceControl = deviceControl;
            ControlItemList = new ObservableCollection<ControlItem_VM>();
            if (deviceControl != null)
            {
                modeChanged(deviceControl.SelectedModeIndex);
                _observerDeviceControl = new PropertyObserver<DeviceControl>(deviceControl)
                    .RegisterHandler(n => n.SelectedModeIndex, n => modeChanged(n.SelectedModeIndex));
            }
        }

        /// <summary>
        /// The HAL's device control that the connection stands for.
        /// </summary>
        public DeviceControl DeviceControl { get; private set; }

        /// <summary>
        /// The controls of the device control's mode, rebuilt when the mode changes.
        /// </summary>
        public ObservableCollection<ControlItem_VM> ControlItemList { get; private set; }

        /// <summary>
        /// The device control's mode, kept in step with SelectedModeIndex both ways.
        /// </summary>
        public LOGICIN_CONTROL_MODE ControlMode
        {
            get { return _controlMode; }
            set
            {
                if (value != _controlMode && value != LOGICIN_CONTROL_MODE.Default)
                {
                    DeviceControl.SelectedModeIndex = (uint)value;
                }
            }
        }

        public override void Cleanup()
        {
            if (_observerDeviceControl != null)
            {
                _observerDeviceControl.UnregisterHandler(n => n.SelectedModeIndex);
            }
            clearControlItemList();
            base.Cleanup();
        }

        private void modeChanged(uint mode)
        {
            _controlMode = (LOGICIN_CONTROL_MODE)mode;
            clearControlItemList();
            foreach (ControlList controlList in DeviceControl.Controls.Values)
            {
                foreach (Control control in controlList)
                {
                    ControlItemList.Add(new PinControlItem_VM(control, this, true));
                }
            }
            RaisePropertyChanged("ControlMode");
        }

        private void clearControlItemList()
        {
            foreach (ControlItem_VM item in ControlItemList)
            {
                item.Cleanup();
            }
            ControlItemList.Clear();
        }
    }
}
