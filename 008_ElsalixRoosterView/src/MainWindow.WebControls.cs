using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The web controls designer of the configuration's web pages.
        /// </summary>
        partial void openWebControls()
        {
            var configManager = VMLocator.ConfigurationStatic.ConfigManager;
            sendProperty("Web Controls Window", new WebControlsProperty_VM(configManager, configManager.WebManager, configManager.ThirdPartyControlManager));
        }
    }
}
