using Elsalix.Rooster.View.Windows.Property.Hardware;
using Elsalix.Rooster.View.Windows.Property.Processing.Events;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The property windows of the digital remotes and the HAL (network settings, date and
        /// time), and of logic in and relay out (PropertyWinMessageManager.LogicRelay.cs), by the
        /// type name of the device's property VM.
        /// </summary>
        partial void registerDeviceWindows(Framework_VM main)
        {
            _deviceWindows["DR1Property_VM"] = () => hostWindow("DR1", new DR1ModeControl());
            _deviceWindows["DR2Property_VM"] = () => hostWindow("DR2", new DR2ModeControl());
            _deviceWindows["DR3Property_VM"] = () => hostWindow("DR3", new DR3ModeControl());
            _deviceWindows["DR4Property_VM"] = () => hostWindow("DR4", new DR4ModeControl());
            _deviceWindows["DR5Property_VM"] = () => hostWindow("DR5", new DR5ModeControl());
            _deviceWindows["HALProperty_VM"] = () => hostWindow("Network Settings", new NetworkSettingsControl());
            _deviceWindows["AdjustHALDateTimeProperty_VM"] = () => new AdjustHALDateTimeWindow();
            registerLogicRelayWindows();
        }

        partial void registerLogicRelayWindows();
    }
}
