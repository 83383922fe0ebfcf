/*
 * Wraps a Link model for a view that lets the user choose whether to act on that link. It holds a
 * TakeAction flag beside a two-way copy of the link's name. The constructor copies the name and
 * observes the model, so renames in the model flow into LinkName and edits to LinkName flow back
 * into the model.
 */
using GalaSoft.MvvmLight;

using Elsalix.ElsalixFrame.MVVM;

using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    /// <summary>
    /// Used for links that would produce ambiguous or undesired results
    /// </summary>
    public class LinkAction_VM : ViewModelBase
    {
        protected PropertyObserver<Link> _observerLink;

        public LinkAction_VM(Link link)
            : this(link, false)
        {
        }

        /// <summary>
        /// With a null link, LinkName stays empty, no observer is made, and later LinkName edits
        /// change no model.
        /// </summary>
        public LinkAction_VM(Link link, bool defaultTakeAction)
        {
            _link = link;
            _takeAction = defaultTakeAction;

            if (link != null)
            {
                LinkName = _link.Name;

                _observerLink = new PropertyObserver<Link>(_link).RegisterHandler(n => n.Name, n =>
                {
                    LinkName = n.Name;
                });
            }
        }

        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
        }

        private Link _link;
        public Link Link
        {
            get
            {
                return _link;
            }
        }

        private string _linkName = string.Empty;
        public string LinkName
        {
            get { return _linkName; }
            set
            {
                // The inequality check also ends the round trip: writing Link.Name fires the
                // observer, which sets LinkName to the same value and stops here.
                if (value != _linkName)
                {
                    _linkName = value;
                    RaisePropertyChanged("LinkName");

                    if (Link != null)
                    {
                        Link.Name = _linkName;
                    }
                }
            }
        }

        private bool _takeAction = false;
        public bool TakeAction
        {
            get { return _takeAction; }
            set
            {
                if (value != _takeAction)
                {
                    _takeAction = value;
                    RaisePropertyChanged("TakeAction");
                }
            }
        }
    }
}
