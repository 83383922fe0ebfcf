using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The control pages of the configuration. When the pages that users can open change, the
    /// web server's access settings must be written again: UpdateWebConfig announces it to
    /// whoever writes them.
    /// </summary>
    public class ControlPageManager
    {
        private ControlPageList _pages;

        internal ControlPageManager(ConfigManager configMgr)
        {
            _pages = new ControlPageList(configMgr);
        }

        public ControlPageList Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// Raised by UpdateWebConfig; the argument says whether the settings go to the HAL now.
        /// </summary>
        public event Action<bool> WebConfigChanged;

        internal void UpdateWebConfig(bool send)
        {
            Action<bool> handler = WebConfigChanged;
            if (handler != null)
            {
                handler(send);
            }
        }
    }
}
