using System.Windows;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.View.Windows.Property.Hardware;
using Elsalix.Rooster.View.Windows.Property.Processing.Events;
using Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The hardware's windows: the property windows of the digital remotes, logic in, relay out and the HAL (network
        /// settings, date and time), and the remotes' hardware control windows.
        /// </summary>
        partial void registerHardwareWindows(Framework_VM main)
        {
            _deviceWindows["DR1Property_VM"] = () => hostWindow("DR1", new DR1ModeControl());
            _deviceWindows["DR5Property_VM"] = () => hostWindow("DR5", new DR5ModeControl());
            _deviceWindows["LogicInProperty_VM"] = () => hostWindow("Logic In", new LogicInModeControl());
            _deviceWindows["RelayOutProperty_VM"] = () => hostWindow("Relay Out", new RelayOutModeControl());
            _deviceWindows["DR2Property_VM"] = () => hostWindow("DR2", new DR2ModeControl());
            _deviceWindows["DR3Property_VM"] = () => hostWindow("DR3", new DR3ModeControl());
            _deviceWindows["DR4Property_VM"] = () => hostWindow("DR4", new DR4ModeControl());
            _deviceWindows["HALProperty_VM"] = () => hostWindow("Network Settings", new NetworkSettingsControl());
            _deviceWindows["AdjustHALDateTimeProperty_VM"] = () => new AdjustHALDateTimeWindow();

            register(main.PropertyWinMessenger, "Hardware Control Window", hardwareControlWindow);
            registerClose(main.PropertyWinMessenger, "Close Device Controls Window", "Hardware Control Window");
            registerClose(main.PropertyWinMessenger, "Close Hardware Control Window", "Hardware Control Window");
        }

        /// <summary>
        /// The hardware control window of a remote: DR2's and DR3's own, the generic one for the
        /// others (DR1, RAD26).
        /// </summary>
        private Window hardwareControlWindow(MessagingPayload payload)
        {
            object vm = payload == null ? null : payload.DataContext;
            if (vm is DR2ControlProperty_VM)
            {
                return new DR2_HardwareControlWindow(vm as DR2ControlProperty_VM);
            }
            if (vm is DR3ControlProperty_VM)
            {
                return new DR3_HardwareControlWindow(vm as DR3ControlProperty_VM);
            }
            if (vm is HardwareControlProperty_VM)
            {
                return new HardwareControlWindow(vm as HardwareControlProperty_VM);
            }
            return null;
        }
    }
}
