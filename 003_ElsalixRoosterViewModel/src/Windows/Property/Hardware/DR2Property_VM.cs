using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Property panel of a DR2: its mode (one selector, or a list of toggles and commands) is the
    /// remote's device control mode, kept in step both ways.
    /// </summary>
    public class DR2Property_VM : BaseDRProperty_VM
    {
        private readonly PropertyObserver<DigitalRemote_VM> _observer;

        public DR2Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            _observer = new PropertyObserver<DigitalRemote_VM>(DigitalRemoteVM)
                .RegisterHandler(n => n.ControlMode, n => RaisePropertyChanged("ControlMode"));
        }

        public DR2_CONTROL_MODE ControlMode
        {
            get { return (DR2_CONTROL_MODE)DigitalRemoteVM.ControlMode; }
            set
            {
                if (value != ControlMode)
                {
                    // The remote writes the mode to its device control and rebuilds its list; the
                    // old selection does not apply to the new list.
                    DigitalRemoteVM.ControlMode = (uint)value;
                    SelectedControlIndex = -1;
                }
            }
        }

        public override bool HasControlList
        {
            get { return ControlMode == DR2_CONTROL_MODE.ListOfBools; }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.ControlMode);
            base.Cleanup();
        }
    }
}
