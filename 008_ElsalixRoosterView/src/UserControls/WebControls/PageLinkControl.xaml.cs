/*
 * Code-behind that only loads this control's XAML markup when constructed.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class PageLinkControl : UserControl
    {
        public PageLinkControl()
        {
            InitializeComponent();
        }
    }
}
