using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A list of users of the web server.
    /// </summary>
    public class UserList : ElsalixObservableCollection<User>
    {
        /// <summary>
        /// The first user with the UserID, or null when there is none.
        /// </summary>
        internal User getByID(uint ID)
        {
            foreach (User u in Items)
            {
                if (u.UserID == ID)
                {
                    return u;
                }
            }
            return null;
        }
    }
}
