using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Who may open which control pages: the users, and every device that control pages can
    /// show.
    /// </summary>
    public class UserAccessManager
    {
        private ElsalixObservableCollection<User> _allUsers = new ElsalixObservableCollection<User>();
        private ElsalixObservableCollection<IControlPageDevice> _allControlPageDevices = new ElsalixObservableCollection<IControlPageDevice>();

        public ElsalixObservableCollection<User> AllUsers
        {
            get { return _allUsers; }
        }

        public ElsalixObservableCollection<IControlPageDevice> AllControlPageDevices
        {
            get { return _allControlPageDevices; }
        }
    }
}
