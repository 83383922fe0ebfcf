/*
 * Code-behind that only loads this control's XAML markup when constructed.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class LayeringControl : UserControl
    {
        public LayeringControl()
        {
            InitializeComponent ();
        }
    }
}
