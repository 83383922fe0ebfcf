using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// An edge of the expansion navigator: while the mouse is over it, its EXPNavEdgeScroll_VM
    /// scrolls the navigator that way.
    /// </summary>
    public class EXPNavEdgeAutoScrollControl : UserControl
    {
        public EXPNavEdgeAutoScrollControl()
        {
            MinHeight = 12;
            Background = System.Windows.Media.Brushes.Transparent;
            MouseEnter += (sender, e) => (DataContext as EXPNavEdgeScroll_VM)?.StartScrollTimer(500);
            MouseLeave += (sender, e) => (DataContext as EXPNavEdgeScroll_VM)?.StopScrollTimer();
        }
    }
}
