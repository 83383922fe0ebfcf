using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Property panel of a DR3: its mode (a level and a selector, a level and a list of toggles, or a list of levels) is the
    /// remote's device control mode, kept in step both ways.
    /// </summary>
    public class DR3Property_VM : BaseDRProperty_VM
    {
        private readonly PropertyObserver<DigitalRemote_VM> _observer;

        public DR3Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
            _observer = new PropertyObserver<DigitalRemote_VM>(DigitalRemoteVM)
                .RegisterHandler(n => n.ControlMode, n => RaisePropertyChanged("ControlMode"));
        }

        public DR3_CONTROL_MODE ControlMode
        {
            get { return (DR3_CONTROL_MODE)DigitalRemoteVM.ControlMode; }
            set
            {
                if (value != ControlMode)
                {
                    // The remote writes the mode to its device control and rebuilds its list; the
                    // old selection does not apply to the new list.
                    DigitalRemoteVM.ControlMode = (uint)value;
                    SelectedControlIndex = -1;
                    SelectedControlType = value == DR3_CONTROL_MODE.ListOfLevels ? CONTROL_TYPE.LEVEL : CONTROL_TYPE.BOOLEAN;
                }
            }
        }

        public override bool HasControlList
        {
            get { return ControlMode == DR3_CONTROL_MODE.LevelAndListOfBools || ControlMode == DR3_CONTROL_MODE.ListOfLevels; }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.ControlMode);
            base.Cleanup();
        }
    }
}
