using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The presets panel, on the preset selected in the processing workspace's presets.
        /// </summary>
        partial void openPresets()
        {
            Preset_VM preset = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.PresetsVM.SelectedPresetVM;
            if (preset != null)
            {
                sendProperty("Presets Window", preset);
            }
        }
    }
}
