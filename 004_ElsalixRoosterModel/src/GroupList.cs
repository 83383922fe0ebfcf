#region References
using Elsalix.ElsalixFrame.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Elsalix.ElsalixFrame.MVVM;
#endregion

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A class to model a list of User Groups.  This is derived from a ObservableCollection
    /// and will automatically notify when Add, Delete or Change operations occur.
    /// </summary>
    public class GroupList : ElsalixObservableCollection<Group>
    {
        #region Constants
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "GroupList";
        #endregion

        #region Constructors
        /// <summary>
        /// Create an Empty Group List.
        /// </summary>
        public GroupList()
            : base()
        {
        }
        #endregion

        #region internal Methods
        /// <summary>
        /// get a particular Group based on GroupID
        /// </summary>
        /// <param name="ID">The GroupID to look for.</param>
        /// <returns>The matching Group, or null if none matches.</returns>
        internal Group getByID(uint ID)
        {
            // Linear scan that returns the first Group whose GroupID matches; duplicate IDs are
            // not detected, so a later duplicate is unreachable through this lookup.
            Group g = null;
            foreach (Group u in Items)
            {
                if (u.GroupID == ID)
                {
                    g = u;
                    break;
                }
            }
            // Null when the list is empty or no ID matches; callers must check before use.
            return g;
        }
        #endregion
    }
}
