#region References
using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This class is intended to model an Access Control list (ACL) on a WebPage
    /// </summary>
    public class WebACL
    {
        #region Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WebACL";
        #endregion

        #region Fields

        private ConfigManager _configMgr;
        private Elsalix.common.messages.model.WebACL _aclMessage = new Elsalix.common.messages.model.WebACL();
        private GroupList _groups = new GroupList();
        private UserList _users = new UserList();
        #endregion

        #region Constructors

        /// <summary>
        /// Create a new Web Access Control List.  This is usually invoked when the user selects, "Create new ACL" from the GUI.
        /// </summary>
        /// <param name="configMgr">Config Manager Object</param>
        /// <param name="webPageMsg">A WebPage Message.</param>
        internal WebACL(
                    ConfigManager configMgr,  
                    Elsalix.common.messages.model.WebPage webPageMsg
                    )
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, "WebACL constructor 1", "Web ACL Operation", "creating from GUI");


            _configMgr = configMgr;
            // The ACL keeps the page's own WebACL message rather than a copy, so the two share
            // state.
            _aclMessage = webPageMsg.webACL;
            // Groups must already be loaded into the web manager before an ACL is built; an
            // unknown group ID adds a null entry.
            foreach (UserGroup g in webPageMsg.webACL.userGroups)
            {
                Group grp = _configMgr.WebManager.Groups.getByID(g.userGroupID);
                _groups.Add(grp);
            }
            // Same rule for users: unknown IDs become null entries in Users.
            foreach (Elsalix.common.messages.model.User u in webPageMsg.webACL.users)
            {
                User usr = _configMgr.WebManager.Users.getByID(u.userID);
                _users.Add(usr);
            }
        }

        #endregion

        /// <summary>
        /// Not yet implemented.
        /// </summary>
        public void Delete()
        {
        }

        #region Public properties and fields
        /// <summary>
        /// A list of Groups (as opposed to users) that can access this Web Page
        /// </summary>
        public GroupList Groups
        {
            get
            {
                return _groups;
            }
        }

        /// <summary>
        /// A list of users that can access this web Page.
        /// </summary>
        public UserList Users
        {
            get
            {
                return _users;
            }
        }
        #endregion

        #region Internal properties and fields
        /// <summary>
        /// Get the web page that this ACL applies to.
        /// </summary>
        internal Elsalix.Rooster.Model.WebPage webPage
        { 
            get 
            {
                Elsalix.Rooster.Model.WebPage pg = null;
                // Linear scan of the manager's pages; returns null when no page has the ACL's
                // webPageID.
                foreach (Elsalix.Rooster.Model.WebPage p in _configMgr.WebManager.WebPages)
                {
                    if (p.WebPageID == _aclMessage.webPageID)
                    {
                        pg = p;
                        break;
                    }
                }
                return pg;
            }
        }


        /// <summary>
        /// Return the Acl Message.   Do not set!!!
        /// </summary>
        internal Elsalix.common.messages.model.WebACL aclMessage
        {
            get
            {
                // Deep copy, so callers cannot change the ACL through the returned message.
                return Serializer.DeepClone<Elsalix.common.messages.model.WebACL>(_aclMessage);
            }
        } 
        #endregion
    }
}
