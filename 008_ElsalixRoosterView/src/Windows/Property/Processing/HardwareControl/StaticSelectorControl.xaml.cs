/*
 * A user control whose only code loads its XAML layout; the hardware control window uses it for
 * selectors that are not dynamic.
 */
using System.Windows.Controls;
namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for StaticSelectorControl.xaml
    /// </summary>
    public partial class StaticSelectorControl : UserControl
    {
        public StaticSelectorControl()
        {
            InitializeComponent();
        }
    }
}
