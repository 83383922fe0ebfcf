using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The presets panel, on the configuration's presets.
        /// </summary>
        partial void openPresets()
        {
            sendProperty("Presets Window", new Preset_VM(VMLocator.ConfigurationStatic.ConfigManager.PresetManager));
        }
    }
}
