/*
 * Code-behind for the button element control; it only builds the XAML layout.
 */
using System.Windows.Controls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR ButtonElementControl.xaml
    /// </summary>
    public partial class ButtonElementControl : UserControl
    {
        public ButtonElementControl()
        {
            InitializeComponent();
        }
    }
}
