/*
 * A user control whose only code loads its XAML layout; the hardware control window stacks it for
 * LEVEL items.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for LevelControl.xaml
    /// </summary>
    public partial class LevelControl : UserControl
    {
        public LevelControl()
        {
            InitializeComponent();
        }
    }
}
