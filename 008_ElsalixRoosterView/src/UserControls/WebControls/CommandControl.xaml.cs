using System.Windows.Controls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR CommandControl.xaml
    /// </summary>
    public partial class CommandControl : UserControl
    {
        /// <summary>
        /// The constructor only loads the XAML; it holds no other logic.
        /// </summary>
        public CommandControl()
        {
            InitializeComponent();
        }
    }
}
