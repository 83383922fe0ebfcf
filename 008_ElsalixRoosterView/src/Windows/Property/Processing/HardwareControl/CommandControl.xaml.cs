/*
 * A user control whose only code loads its XAML layout; the hardware control window stacks it for
 * COMMAND items.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for CommandControl.xaml
    /// </summary>
    public partial class CommandControl : UserControl
    {
        public CommandControl()
        {
            InitializeComponent();
        }
    }
}
