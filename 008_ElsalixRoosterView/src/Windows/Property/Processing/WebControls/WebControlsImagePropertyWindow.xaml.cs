/*
 * Code-behind for a PropertyWindow subclass whose constructor only loads its markup; behaviour
 * comes from the base class.
 */
namespace Elsalix.Rooster.View.Windows.Property.Processing.WebControls
{
    using Elsalix.BridaNix.Controls;

    /// <summary>
    /// WebControlsImagePropertyWindow
    /// </summary>
    public partial class WebControlsImagePropertyWindow : PropertyWindow
    {
        public WebControlsImagePropertyWindow()
        {
            this.InitializeComponent();
        }
    }
}
