using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// Interaction logic for WebPageZoomControl.xaml
    /// </summary>
    public partial class WebPageZoomControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebPageZoomControl()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
