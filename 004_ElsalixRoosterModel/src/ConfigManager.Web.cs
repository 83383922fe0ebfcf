using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The web server's pages, images, users and access settings of the configuration.
    /// </summary>
    public partial class ConfigManager
    {
        private WebManager _webManager;

        public WebManager WebManager
        {
            get
            {
                if (_webManager == null)
                {
                    _webManager = new WebManager(this);
                }
                return _webManager;
            }
        }

        /// <summary>
        /// Loads the stored user groups (everyone's first, whose users the others share), then the
        /// web settings, images and pages. Pages show controls, so devices are loaded first.
        /// </summary>
        private void loadWeb()
        {
            foreach (ms.UserGroup userGroup in _dbManager.ReadUserGroups())
            {
                WebManager.LoadUserGroup(userGroup);
            }
            WebManager.Load(_dbManager.ReadWeb());
        }
    }
}
