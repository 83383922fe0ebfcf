#region References
using System;
using System.Linq;

using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using ProtoBuf;
#endregion

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A class to model a User Group.
    /// 
    /// This class is intended to model web users
    /// </summary>
    public class Group : ObservableObject
    {
        #region Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Group";
        #endregion
        
        #region Fields
        private ConfigManager _configMgr;
        private UserGroup _groupMessage = new UserGroup();
        private UserList _users = new UserList();
        private static uint _id = 0;
        #endregion

        #region Constructors 
        /// <summary>
        /// Create a new Group.  This is normally invoked when the user selects, "Create New Group" in the GUI.
        /// </summary>
        /// <param name="configMgr"></param>
        public Group(ConfigManager configMgr)
            : base(true)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, "Group constructor 1", "ACL Group Operation", "creating from GUI");
            // This constructor always throws after logging, so a Group can only be built from a
            // UserGroup message.
            throw new ElsalixException(
                                ElsalixException.Severity.Error,
                                COMPONENT,
                                CLASSNAME,
                                "Group constructor 1", 
                                new NotImplementedException()
                                );
        }

        /// <summary>
        /// Create a User Group based on a UserGroup message. This is normally created on startup of Rooster
        /// from the Xml file.
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="groupMessage"> A UserGroup Message.</param>
        public Group(
                    ConfigManager configMgr, 
                    UserGroup groupMessage
                    )
            : base(true)
        {    
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, "Group constructor 2", "ACL Group Operation", "reading from config file");
            _configMgr = configMgr;
            _groupMessage = groupMessage;

            // An "everyone" group builds its own User objects from the message; any other group
            // reuses the shared users held by the web manager, so edits to those users are seen by
            // every group that holds them.
            foreach (Elsalix.common.messages.model.User u in _groupMessage.users)
            {
                User usr = null;
                if (_groupMessage.everyone)
                {
                    // The message users are wrapped here rather than looked up, so these User
                    // objects are owned by this group alone.
                    usr = new User(_configMgr, u);
                }
                else
                {
                    // Returns null when the user ID is not in the manager's list, and that null is
                    // still added to Users below.
                    usr = _configMgr.WebManager.Users.getByID(u.userID);
                }
                Users.Add(usr);
            }

        }
        #endregion
        /// <summary>
        /// Not yet implemented.
        /// </summary>
        public void Delete()
        {
        }

        #region public properties

        /// <summary>
        /// The friendly name for this group.
        /// </summary>
        public string Name
        {
            get
            {
                return _groupMessage.name;
            }
            set
            {
                _groupMessage.name = value;
            }
        }

        /// <summary>
        /// A list of User associated with this Group
        /// </summary>
        public UserList Users
        {
            get
            {
                return _users;
            }
        }

        /// <summary>
        /// Indicates whether or not this item can be deleted.
        /// </summary>
        public bool CanBeDeleted
        {
            // Always false, so no group can be deleted through the interface.
            get { return false; }
        }
        #endregion

        #region internal properties and fields

        /// <summary>
        /// A read only property to indicate the GroupID of this Group.
        /// This is set in the Xml File
        /// </summary>
        internal uint GroupID
        {
            get
            {
                return _groupMessage.userGroupID;
            }
        }

        /// <summary>
        /// Get the UserGroup Message (Do not set!!) for serialization
        /// </summary>
        internal UserGroup groupMessage
        {
            get
            {
                // Returns a deep copy made by protobuf-net, so changes to the returned message
                // never reach this group; only Name writes through to the held message.
                return Serializer.DeepClone<UserGroup>(_groupMessage);
            }
        }
        #endregion
    }
}
