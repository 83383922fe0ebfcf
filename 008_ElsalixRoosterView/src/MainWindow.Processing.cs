using System.Windows.Data;

using Elsalix.Rooster.View.UserControls.ProcessingControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The processing workspace of the configuration, in its tab's navigation host.
        /// </summary>
        partial void showProcessingWorkspace()
        {
            ProcessingWorkspaceControl workspace = new ProcessingWorkspaceControl();
            workspace.SetBinding(DataContextProperty, new Binding("ConfigurationVM.ProcessingWorkspaceVM"));
            _processingNavControl.Content = workspace;
        }

        partial void openPresets()
        {
            sendProperty("Presets Window", VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.PresetVM);
        }

        /// <summary>
        /// A linking window, on the processing workspace's linking VM.
        /// </summary>
        partial void openLinkWindow(string token)
        {
            MessagingPayload payload = new MessagingPayload { DataContext = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.LinkingVM };
            if (token == "Create Link Window")
            {
                VMLocator.MainStatic.OperationWinMessenger.Send(payload, token);
            }
            else
            {
                VMLocator.MainStatic.PropertyWinMessenger.Send(payload, token);
            }
        }
    }
}
