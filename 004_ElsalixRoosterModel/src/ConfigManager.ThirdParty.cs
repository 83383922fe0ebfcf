/*
 * Gives the configuration one third-party control manager, made on the first read of the property
 * and handed this ConfigManager; later reads return that same instance.
 */
namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's third-party controls.
    /// </summary>
    public partial class ConfigManager
    {
        /// <summary>
        /// Stays null until ThirdPartyControlManager is first read.
        /// </summary>
        private ThirdPartyControlManager _thirdPartyControlManager;

        public ThirdPartyControlManager ThirdPartyControlManager
        {
            get
            {
                if (_thirdPartyControlManager == null)
                {
                    _thirdPartyControlManager = new ThirdPartyControlManager(this);
                }
                return _thirdPartyControlManager;
            }
        }
    }
}
