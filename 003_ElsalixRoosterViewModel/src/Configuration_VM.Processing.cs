/*
 * Builds the processing workspace from the open ConfigManager when load calls openWorkspaces,
 * after the hardware workspace exists. closeProcessingWorkspace cleans it up and drops it;
 * closeWorkspaces calls it before the hardware workspace goes. The private setter raises change
 * notification so bound views follow.
 */
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The configuration's processing workspace, built with the hardware one.
    /// </summary>
    public partial class Configuration_VM
    {
        private ProcessingWorkspace_VM _processingWorkspaceVM;

        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return _processingWorkspaceVM; }
            private set
            {
                _processingWorkspaceVM = value;
                RaisePropertyChanged("ProcessingWorkspaceVM");
            }
        }

        partial void openWorkspaces()
        {
            ProcessingWorkspaceVM = new ProcessingWorkspace_VM(_configManager);
        }

        partial void closeProcessingWorkspace()
        {
            // Skips when no workspace was built, as when a load failed before openWorkspaces ran.
            if (_processingWorkspaceVM != null)
            {
                _processingWorkspaceVM.Cleanup();
                ProcessingWorkspaceVM = null;
            }
        }
    }
}
