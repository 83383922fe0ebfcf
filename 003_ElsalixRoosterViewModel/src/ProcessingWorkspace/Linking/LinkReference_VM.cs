/*
 * Mirrors one Link as seen from one IControllable: its name, its priority and whether it is that
 * controllable's active link. The constructor seeds each property from the models, then registers
 * observers so later model changes update the copies. Priority changes are also re-raised through
 * LinkPriorityChanged. Updates flow only from the models into this object, since none of the
 * setters write back. Cleanup unregisters the observers, and IsMatch lets callers find the wrapper
 * for a given link by reference.
 */
using System;

using GalaSoft.MvvmLight;

using Elsalix.ElsalixFrame.MVVM;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    /// <summary>
    /// This is a wrapper class around a Link model
    /// It is intended for use with the various controllable linking properties to
    /// keep a more direct association between a link and its controllable state
    /// </summary>
    public class LinkReference_VM : ViewModelBase, IMatchable
    {
        protected PropertyObserver<Link> _observerLink;
        protected PropertyObserver<IControllable> _observerControllable;

        private IControllable _controllable;
        private Link _link;

        public event LinkPriorityChangedEventHandler LinkPriorityChanged;

        /// <summary>
        /// Both arguments are dereferenced at once, so neither may be null.
        /// </summary>
        public LinkReference_VM(IControllable iControllable, Link link)
        {
            // Setup source IControllable
            _link = link;

            _controllable = iControllable;

            // This is a reference comparison: it is true only when this exact Link instance is the
            // controllable's active link.
            ActiveInLink = _link == _controllable.ActiveLink;

            // Setup link
            LinkName = _link.Name;
            // Setting LinkPriority here calls OnLinkPriorityChanged when the model priority is
            // nonzero, but no outside handler can be attached yet while the constructor runs.
            LinkPriority = _link.Priority;

            _observerLink = new PropertyObserver<Link>(_link).RegisterHandler(n => n.Name, n =>
            {
                LinkName = n.Name;

            }).RegisterHandler(n => n.Priority, n =>
            {
                LinkPriority = n.Priority;
            });

            // Only the controllable's ActiveLink is watched, and each change re-tests the
            // reference. For example, switching ActiveLink from this link to another flips
            // ActiveInLink to false.
            _observerControllable = new PropertyObserver<IControllable>(_controllable).RegisterHandler(n => n.ActiveLink, n =>
            {
                ActiveInLink = _link == n.ActiveLink;
            });
        }

        #region Properties

        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; }
        }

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
                if (value != _linkName)
                {
                    _linkName = value;
                    RaisePropertyChanged("LinkName");
                }
            }
        }

        private bool _activeInLink;
        public bool ActiveInLink
        {
            get { return _activeInLink; }
            set
            {
                if (value != _activeInLink)
                {
                    _activeInLink = value;
                    RaisePropertyChanged("ActiveInLink");
                }
            }
        }

        private uint _linkPriority;
        public uint LinkPriority
        {
            get { return _linkPriority; }
            set
            {
                // The event fires only on an actual change, after the property notification, so
                // subscribers read the new value.
                if (value != _linkPriority)
                {
                    _linkPriority = value;
                    RaisePropertyChanged("LinkPriority");

                    OnLinkPriorityChanged(new EventArgs());
                }
            }
        }

        #endregion

        #region IMatchable Members
        /// <summary>
        /// See if it matches a Link
        /// </summary>
        /// <param name="link">the model</param>
        /// <returns>true if it matches</returns>
        public bool IsMatch(Link link)
        {
            // Compare to the Link model
            if (_link != link)
            {
                return false;
            }

            // Found a match!
            return true;
        }

        /// <summary>
        /// Unregisters the same handlers the constructor registered, so the models stop updating
        /// this object once it is discarded.
        /// </summary>
        public override void Cleanup()
        {
            if (_observerLink != null)
            {
                _observerLink.UnregisterHandler(n => n.Name).UnregisterHandler(n => n.Priority);
            }

            if (_observerControllable != null)
            {
                _observerControllable.UnregisterHandler(n => n.ActiveLink);
            }

            base.Cleanup();
        }
        #endregion

        #region Events
        private void OnLinkPriorityChanged(EventArgs e)
        {
            if (LinkPriorityChanged != null)
                LinkPriorityChanged(this, e);
        }
        #endregion

        #region IMatchable Members


        /// <summary>
        /// Uses the same reference test as the Link overload, for callers holding the item as
        /// object; anything other than this exact Link instance gives false.
        /// </summary>
        public bool IsMatch(object link)
        {
            // Compare to the Link model
            if (_link != link)
            {
                return false;
            }

            // Found a match!
            return true;
        }

        #endregion
    }
}
