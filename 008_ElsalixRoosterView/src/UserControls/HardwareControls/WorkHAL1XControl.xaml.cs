/*
 * Code-behind for a user control whose behaviour lies wholly in its XAML; the constructor only
 * loads that markup.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for WorkHAL1XControl.xaml
    /// </summary>
    public partial class WorkHAL1XControl : UserControl
    {
        public WorkHAL1XControl()
        {
            InitializeComponent();
        }
    }
}
