using System.Windows.Data;

using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.View.UserControls.HardwareControls;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The palettes (following the active workspace), the workspaces' edge scrolling, the
        /// bird's-eye view and the expansion navigator of the hardware workspace, and the blur
        /// that follows the framework's state.
        /// </summary>
        partial void showWorkspaces()
        {
            PaletteControl palette = new PaletteControl();
            palette.SetBinding(PaletteControl.ActiveStateProperty, new Binding("ActiveWorkspace"));
            _paletteHost.Content = palette;

            WorkspaceScrollControl hardwareScroll = new WorkspaceScrollControl { Workspace = ACTIVE_WORKSPACE.Hardware };
            hardwareScroll.SetBinding(DataContextProperty, new Binding("ConfigurationVM.HardwareWorkspaceVM.NavigationManagerVM"));
            _hardwareScrollHost.Content = hardwareScroll;
            WorkspaceScrollControl processingScroll = new WorkspaceScrollControl { Workspace = ACTIVE_WORKSPACE.Processing };
            processingScroll.SetBinding(DataContextProperty, new Binding("ConfigurationVM.ProcessingWorkspaceVM.NavigationManagerVM"));
            _processingScrollHost.Content = processingScroll;

            BirdsEyeNavControl birdsEye = new BirdsEyeNavControl();
            birdsEye.SetBinding(DataContextProperty, new Binding("ConfigurationVM.HardwareWorkspaceVM.NavigationManagerVM"));
            _birdsEyeHost.Content = birdsEye;

            EXPNavControl expNav = new EXPNavControl();
            expNav.SetBinding(DataContextProperty, new Binding("ConfigurationVM.HardwareWorkspaceVM"));
            _expNavHost.Content = expNav;

            BindingOperations.SetBinding(_blurEffect, System.Windows.Media.Effects.BlurEffect.RadiusProperty,
                new Binding("FrameworkState") { Converter = new FrameworkStateToBlurRadius() });
        }
    }
}
