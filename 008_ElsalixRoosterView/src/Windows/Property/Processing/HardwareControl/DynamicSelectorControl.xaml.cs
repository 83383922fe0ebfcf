/*
 * A user control whose only code loads its XAML layout; the window uses it for dynamic selectors
 * that are neither third-party nor RAD26.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for DynamicSelectorControl.xaml
    /// </summary>
    public partial class DynamicSelectorControl : UserControl
    {
        public DynamicSelectorControl()
        {
            InitializeComponent();
        }
    }
}
