using System.Windows;

using Elsalix.Rooster.View.UserControls.ProcessingControls;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The processing workspace of the configuration, in its tab's navigation host, drawn at
        /// its navigation manager's offset and scale as the hardware workspace is. The control
        /// takes its view model once, as it is loaded, so each configuration opened gets a new one.
        /// </summary>
        partial void showProcessingWorkspace()
        {
            VMLocator.ConfigurationStatic.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ProcessingWorkspaceVM")
                {
                    newProcessingWorkspace();
                }
            };
            _processingNavControl.SizeChanged += (sender, e) => newProcessingViewport();
            newProcessingWorkspace();
        }

        private void newProcessingWorkspace()
        {
            _processingNavControl.Content = null;
            if (VMLocator.ConfigurationStatic.ProcessingWorkspaceVM != null)
            {
                ProcessingWorkspaceControl workspace = new ProcessingWorkspaceControl { DataContext = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM };
                workspace.RenderTransform = navigationTransform("ConfigurationVM.ProcessingWorkspaceVM.NavigationManagerVM.");
                _processingNavControl.Content = workspace;
                newProcessingViewport();
            }
        }

        /// <summary>
        /// The processing navigation manager pages by the size of the view.
        /// </summary>
        private void newProcessingViewport()
        {
            if (VMLocator.ConfigurationStatic.ProcessingWorkspaceVM != null && VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM != null)
            {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM.ViewportSize = new Size(_processingNavControl.ActualWidth, _processingNavControl.ActualHeight);
            }
        }
    }
}
