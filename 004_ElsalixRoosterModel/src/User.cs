namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A user of the HAL's web server, and the control pages the user may open.
    /// </summary>
    public class User
    {
        private ControlPageList _pages;

        internal User(ConfigManager configMgr)
        {
            _pages = new ControlPageList(configMgr);
        }

        public ControlPageList Pages
        {
            get { return _pages; }
        }
    }
}
