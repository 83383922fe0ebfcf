using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// Base of the property windows' view models: the workspace that owns the window, the family
    /// of windows it belongs to, and its help topic.
    /// </summary>
    public class BaseProperty_VM : ViewModelBase
    {
        private int _helpTopicID;

        public BaseProperty_VM(WINDOW_OWNER owner, WINDOW_FAMILY family = WINDOW_FAMILY.DEFAULT)
        {
            Owner = owner;
            Family = family;
        }

        public WINDOW_OWNER Owner { get; private set; }

        public WINDOW_FAMILY Family { get; private set; }

        /// <summary>
        /// The help topic the window's help button opens.
        /// </summary>
        public int HelpTopicID
        {
            get { return _helpTopicID; }
            set
            {
                _helpTopicID = value;
                RaisePropertyChanged("HelpTopicID");
            }
        }

        private string _propertyWindowTitle;
        private string _propertyWindowDetails;

        /// <summary>
        /// The window's title, and the line under it that says what it shows.
        /// </summary>
        public string PropertyWindowTitle
        {
            get { return _propertyWindowTitle; }
            set
            {
                _propertyWindowTitle = value;
                RaisePropertyChanged("PropertyWindowTitle");
            }
        }

        public string PropertyWindowDetails
        {
            get { return _propertyWindowDetails; }
            set
            {
                _propertyWindowDetails = value;
                RaisePropertyChanged("PropertyWindowDetails");
            }
        }
    }
}
