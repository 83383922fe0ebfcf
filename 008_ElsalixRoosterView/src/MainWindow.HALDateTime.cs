using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The HAL's date and time window, on the clock of the configuration's HAL.
        /// </summary>
        partial void openHALDateTime()
        {
            sendProperty("Device Window", new AdjustHALDateTimeProperty_VM(VMLocator.ConfigurationStatic.ConfigManager.Host.Clock));
        }

        /// <summary>
        /// The network settings of the connected HAL.
        /// </summary>
        partial void openNetworkSettings()
        {
            sendProperty("Device Window", new HALProperty_VM(VMLocator.ConfigurationStatic.ConfigManager.Host));
        }
    }
}
