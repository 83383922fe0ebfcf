/*
 * Mirrors one controllable's ControlLinks as LinkReference_VM entries. The constructor wraps each
 * link it already has and subscribes to the collection, and onLinksChanged keeps the entries in
 * step after that. Each entry's LinkPriorityChanged is passed on through this object's own event.
 * Cleanup must run to drop the collection subscription and clean up the entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// The link references window of one controllable: the links it takes part in, which one
    /// drives it, and their priorities; a changed priority is passed on so the list sorts again.
    /// </summary>
    public class LinkReferencesProperty_VM : BaseProperty_VM
    {
        public event LinkPriorityChangedEventHandler LinkPriorityChanged;

        public LinkReferencesProperty_VM(IControllable controllable)
            : base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            Controllable = controllable;
            LinkReferenceVMs = new ObservableCollection<LinkReference_VM>();
            foreach (Link link in controllable.ControlLinks)
            {
                add(link);
            }
            // This subscription keeps the object alive as long as the controllable, until Cleanup
            // removes it.
            controllable.ControlLinks.CollectionChanged += onLinksChanged;
        }

        public IControllable Controllable { get; private set; }

        public ObservableCollection<LinkReference_VM> LinkReferenceVMs { get; private set; }

        public override void Cleanup()
        {
            // This unsubscribes first, so no change can add an entry while the list is being torn
            // down.
            Controllable.ControlLinks.CollectionChanged -= onLinksChanged;
            foreach (LinkReference_VM linkReferenceVM in LinkReferenceVMs)
            {
                linkReferenceVM.Cleanup();
            }
            LinkReferenceVMs.Clear();
            base.Cleanup();
        }

        private void add(Link link)
        {
            LinkReference_VM linkReferenceVM = new LinkReference_VM(Controllable, link);
            // Every entry made here is subscribed, and onLinksChanged unsubscribes it before
            // dropping it.
            linkReferenceVM.LinkPriorityChanged += onLinkPriorityChanged;
            LinkReferenceVMs.Add(linkReferenceVM);
        }

        private void onLinkPriorityChanged(object sender, EventArgs e)
        {
            // This sends on the entry as sender, so a listener knows which link changed priority.
            if (LinkPriorityChanged != null)
            {
                LinkPriorityChanged(sender, e);
            }
        }

        private void onLinksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Link link in e.OldItems)
                {
                    // The loop walks backwards so that RemoveAt does not shift an entry that has
                    // not been checked yet. It removes every entry that matches the link, not only
                    // the first.
                    for (int i = LinkReferenceVMs.Count - 1; i >= 0; i--)
                    {
                        if (LinkReferenceVMs[i].IsMatch(link))
                        {
                            LinkReferenceVMs[i].LinkPriorityChanged -= onLinkPriorityChanged;
                            LinkReferenceVMs[i].Cleanup();
                            LinkReferenceVMs.RemoveAt(i);
                        }
                    }
                }
            }
            // Old links are removed before new ones are added. A moved link, which is in both
            // lists, therefore loses its entry and gets a new one at the end.
            if (e.NewItems != null)
            {
                foreach (Link link in e.NewItems)
                {
                    add(link);
                }
            }
        }
    }
}
