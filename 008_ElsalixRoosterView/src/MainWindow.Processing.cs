using System.Windows.Data;

using Elsalix.Rooster.View.UserControls.ProcessingControls;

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
    }
}
