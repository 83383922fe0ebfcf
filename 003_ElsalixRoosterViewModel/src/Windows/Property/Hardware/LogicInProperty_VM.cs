/*
 * Defines the logic input control modes, with Default at -1, and a property view-model that keeps
 * its device as a LogicRelayIO_VM and sets its help topic; the device is null if it is another
 * type.
 */
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
    {
    public enum LOGICIN_CONTROL_MODE
        {
        Default = -1,
        Boolean = 0,
        Command = 1,
        TwoPosSelect = 2,
        }

    public class LogicInProperty_VM : BaseHardwareProperty_VM
        {
        public LogicInProperty_VM( Device_VM deviceVM )
            : base( deviceVM )
            {
            LogicRelayIOVM = DeviceVM as LogicRelayIO_VM;
            HelpTopicID = 1383;
            }

        public LogicRelayIO_VM LogicRelayIOVM { get; private set; }
        }
    }
