using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A user of the HAL's web server, and the control pages the user may open.
    /// </summary>
    public class User
    {
        private ConfigManager _configMgr;
        private ms.User _userMessage = new ms.User();
        private ControlPageList _pages;

        internal User(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            _pages = new ControlPageList(configMgr);
        }

        /// <summary>
        /// A stored user: it joins the configuration's users.
        /// </summary>
        internal User(ConfigManager configMgr, ms.User userMessage)
            : this(configMgr)
        {
            _userMessage = userMessage;
            _configMgr.UserAccessManager.AllUsers.Add(this);
        }

        public ControlPageList Pages
        {
            get { return _pages; }
        }

        internal uint UserID
        {
            get { return _userMessage.userID; }
        }

        /// <summary>
        /// The access code the user logs in with; a change is stored at once.
        /// </summary>
        public string Code
        {
            get { return _userMessage.code; }
            set
            {
                _userMessage.code = value;
                _configMgr.dbManager.UpdateUser(_userMessage);
            }
        }
    }
}
