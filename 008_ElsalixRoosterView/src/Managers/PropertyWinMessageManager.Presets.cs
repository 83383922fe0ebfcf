using Elsalix.Rooster.View.UserControls.PresetControls;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The presets window, on the presets' VM: their list and the selected one's panel.
        /// </summary>
        partial void registerPresetsWindow(Framework_VM main)
        {
            register(main.PropertyWinMessenger, "Presets Window", payload => hostWindow("Presets", new PresetsControl()));
        }
    }
}
