/*
 * Code-behind for the error text control; it only loads its XAML.
 */
using System.Windows.Controls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR ErrorTextControl.xaml
    /// </summary>
    public partial class ErrorTextControl : UserControl
    {
        public ErrorTextControl()
        {
            InitializeComponent();
        }
    }
}
