/*
 * A user control whose only code loads its XAML layout; it is added for pin items that use the
 * toggle or selector sub-type.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for SubTypeControl.xaml
    /// </summary>
    public partial class SubTypeControl : UserControl
    {
        public SubTypeControl()
        {
            InitializeComponent();
        }
    }
}
