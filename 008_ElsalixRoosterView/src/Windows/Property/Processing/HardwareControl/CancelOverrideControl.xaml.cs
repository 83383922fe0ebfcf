/*
 * A user control whose only code loads its XAML layout; the hardware control window adds it for
 * every pin control item.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for CancelOverrideControl.xaml
    /// </summary>
    public partial class CancelOverrideControl : UserControl
    {
        public CancelOverrideControl()
        {
            InitializeComponent();
        }
     }
}
