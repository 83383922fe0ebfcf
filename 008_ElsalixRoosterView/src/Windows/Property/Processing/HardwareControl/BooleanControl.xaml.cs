/*
 * A user control whose only code loads its XAML layout; the hardware control window stacks it for
 * BOOLEAN items.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for BooleanControl.xaml
    /// </summary>
    public partial class BooleanControl : UserControl
    {
        public BooleanControl()
        {
            InitializeComponent();
        }
    }
}
