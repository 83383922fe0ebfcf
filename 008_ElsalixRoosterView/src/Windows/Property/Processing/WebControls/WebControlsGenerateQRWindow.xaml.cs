/*
 * Code-behind for a PropertyWindow subclass whose constructor only loads its markup; behaviour
 * comes from the base class.
 */
namespace Elsalix.Rooster.View.Windows.Property.Processing.WebControls
{
    using Elsalix.BridaNix.Controls;

    /// <summary>
    /// WebControlsGenerateQRWindow
    /// </summary>
    public partial class WebControlsGenerateQRWindow : PropertyWindow
    {
        public WebControlsGenerateQRWindow()
        {
            this.InitializeComponent();
        }
    }
}
