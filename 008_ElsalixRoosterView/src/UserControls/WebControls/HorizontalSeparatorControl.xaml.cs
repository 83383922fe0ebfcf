/*
 * Code-behind that only loads this control's XAML markup when constructed and adds no behavior.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class HorizontalSeparatorControl : UserControl
    {
        public HorizontalSeparatorControl()
        {
            InitializeComponent();
        }
    }
}
