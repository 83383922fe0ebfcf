/*
 * A user control whose only code loads its XAML layout; it is placed at the top for third-party
 * items with valid labels.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for TPLabelControl.xaml
    /// </summary>
    public partial class TPLabelControl : UserControl
    {
        public TPLabelControl()
        {
            InitializeComponent();
        }
    }
}
