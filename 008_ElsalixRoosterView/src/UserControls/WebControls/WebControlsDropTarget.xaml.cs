using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// Interaction logic for WebControlsDropTarget.xaml
    /// </summary>
    public partial class WebControlsDropTarget : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebControlsDropTarget()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
