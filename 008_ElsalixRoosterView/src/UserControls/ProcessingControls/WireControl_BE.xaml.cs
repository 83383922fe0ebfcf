using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for WireControl_BE.xaml
    /// </summary>
    public partial class WireControl_BE : UserControl
    {
        /// <summary>
        /// Wire connector constructor.
        /// </summary>
        public WireControl_BE()
        {
            // Loads the XAML that defines the single connector line; without this call the control
            // stays empty.
            this.InitializeComponent();
        }
    }
}
