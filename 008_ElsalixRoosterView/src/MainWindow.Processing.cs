using System.Windows.Data;

using Elsalix.Rooster.View.UserControls.ProcessingControls;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The processing workspace of the configuration, in its tab's navigation host, drawn at
        /// its navigation manager's offset and scale as the hardware workspace is.
        /// </summary>
        partial void showProcessingWorkspace()
        {
            ProcessingWorkspaceControl workspace = new ProcessingWorkspaceControl();
            workspace.SetBinding(DataContextProperty, new Binding("ConfigurationVM.ProcessingWorkspaceVM"));
            workspace.RenderTransform = navigationTransform("ConfigurationVM.ProcessingWorkspaceVM.NavigationManagerVM.");
            _processingNavControl.Content = workspace;
        }
    }
}
