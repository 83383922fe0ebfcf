using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// Interaction logic for WebPagePropertiesControl.xaml
    /// </summary>
    public partial class WebPagePropertiesControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebPagePropertiesControl()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
