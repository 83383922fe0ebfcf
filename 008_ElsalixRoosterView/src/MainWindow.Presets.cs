using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The presets window, on the processing workspace's presets: presets are added and
        /// selected there, and the selected one's panel shows beside them.
        /// </summary>
        partial void openPresets()
        {
            Presets_VM presets = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.PresetsVM;
            sendProperty("Presets Window", presets);
        }
    }
}
