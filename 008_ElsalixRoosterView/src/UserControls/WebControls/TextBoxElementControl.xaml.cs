/*
 * Code-behind for the text box element control; it only loads its XAML.
 */
using System.Windows.Controls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR TextBoxElementControl.xaml
    /// </summary>
    public partial class TextBoxElementControl : UserControl
    {
        public TextBoxElementControl()
        {
            InitializeComponent();
        }
    }
}
