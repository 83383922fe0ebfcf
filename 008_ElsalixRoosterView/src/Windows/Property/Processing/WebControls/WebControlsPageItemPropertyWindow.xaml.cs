/*
 * Code-behind for a PropertyWindow subclass whose constructor only loads its markup; all further
 * behaviour comes from the base class.
 */
namespace Elsalix.Rooster.View.Windows.Property.Processing.WebControls
{
    using Elsalix.BridaNix.Controls;

    /// <summary>
    /// WebControlsPageItemPropertyWindow
    /// </summary>
    public partial class WebControlsPageItemPropertyWindow : PropertyWindow
    {
        public WebControlsPageItemPropertyWindow()
        {
            this.InitializeComponent();
        }
    }
}
