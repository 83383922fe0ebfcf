/*
 * Code-behind for a properties panel whose constructor only loads its XAML markup; any behavior
 * lives in the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class HorizontalSeparatorPropertiesControl : UserControl
    {
        public HorizontalSeparatorPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
