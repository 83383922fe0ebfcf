
/*
 * Edits the relay output mode of a LogicRelayIO_VM device and keeps ControlMode in step with the
 * device control's SelectedModeIndex. A PropertyObserver, held in a field, casts each model index
 * change into ControlMode. The ControlMode setter writes back only when the index differs, so a
 * single change does not bounce between the two.
 */
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
    {
    public enum RELAYOUT_CONTROL_MODE
        {
        Boolean = 0,
        TwoPosSelect = 1,
        }

    public class RelayOutProperty_VM : BaseHardwareProperty_VM
        {
        private readonly PropertyObserver<DeviceControl> _observerDeviceControl;
        private RELAYOUT_CONTROL_MODE _controlMode;

        public RelayOutProperty_VM( Device_VM deviceVM )
            : base( deviceVM )
            {
            _observerDeviceControl = new PropertyObserver<DeviceControl>((DeviceVM as LogicRelayIO_VM).DeviceControl)
                    .RegisterHandler(n => n.SelectedModeIndex, n => ControlMode = (RELAYOUT_CONTROL_MODE)n.SelectedModeIndex);

            ControlMode = (RELAYOUT_CONTROL_MODE)((DeviceVM as LogicRelayIO_VM).DeviceControl.SelectedModeIndex);

            HelpTopicID = 1397;
            }

        public RELAYOUT_CONTROL_MODE ControlMode
            {
            get
                {
                return _controlMode;
                }
            set
                {
                if ( value != _controlMode )
                    {
                    _controlMode = value;
                    RaisePropertyChanged( "ControlMode" );
                    // For example, when the model index becomes 1 the observer sets TwoPosSelect;
                    // since 1 equals the index, nothing is written back.
                    if( (int)_controlMode != ( DeviceVM as LogicRelayIO_VM ).DeviceControl.SelectedModeIndex )
                        (DeviceVM as LogicRelayIO_VM).DeviceControl.SelectedModeIndex = (uint)_controlMode;
                    }
                }
            }
        }
    }
