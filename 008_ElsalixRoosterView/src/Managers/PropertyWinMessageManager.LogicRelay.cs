using Elsalix.Rooster.View.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The property windows of logic in and relay out.
        /// </summary>
        partial void registerLogicRelayWindows()
        {
            _deviceWindows["LogicInProperty_VM"] = () => hostWindow("Logic In", new LogicInModeControl());
            _deviceWindows["RelayOutProperty_VM"] = () => hostWindow("Relay Out", new RelayOutModeControl());
        }
    }
}
