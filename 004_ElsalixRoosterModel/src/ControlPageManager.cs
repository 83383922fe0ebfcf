using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The control pages of the configuration. When the pages that users can open change, the
    /// web server's access settings must be written again: UpdateWebConfig writes them.
    /// </summary>
    public class ControlPageManager
    {
        private ConfigManager _configMgr;
        private ControlPageList _pages;

        internal ControlPageManager(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            _pages = new ControlPageList(configMgr);
        }

        public ControlPageList Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// Writes the web server's access settings (web.cfg) again; with send, their message goes
        /// to the HAL at the end of this change.
        /// </summary>
        internal void UpdateWebConfig(bool send)
        {
            bool started = MessageBuilder.StartMessage();
            _configMgr.WebManager.UpdateACLContent();
            MessageBuilder.SendMessage(_configMgr, started && send);
        }
    }
}
