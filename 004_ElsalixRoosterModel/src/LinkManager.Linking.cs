using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Links made between two controllables and taken apart again, stored with the configuration
    /// as they change, and loaded with it.
    /// </summary>
    public partial class LinkManager
    {
        private ConfigManager _configMgr;
        private uint _lastLinkID;

        /// <summary>
        /// Links the two controllables: a new link named after its number, last in priority, that
        /// drives each participant that no other link drives yet. Null when they can't be linked.
        /// </summary>
        public Link CreateLink(IControllable source, IControllable target)
        {
            if (!source.CanCreateLink(target))
            {
                return null;
            }
            Link link = source.IsDynamicSelector || target.IsDynamicSelector ? new SelectorLink(++_lastLinkID) : new Link(++_lastLinkID);
            link.Name = "Link " + link.LinkID;
            link.Priority = (uint)_links.Count + 1;
            _configMgr.dbManager.CreateLink(link.LinkID, link.Name, link.Priority, link is SelectorLink);
            link.PropertyChanged += onLinkChanged;
            join(link, source, true);
            join(link, target, true);
            _links.Add(link);
            checkExclusiveControl();
            return link;
        }

        /// <summary>
        /// Adds the controllable to the link, where it is not in it yet and can be linked to its
        /// first participant; false when it can't.
        /// </summary>
        public bool AddToLink(Link link, IControllable controllable)
        {
            if (!_links.Contains(link) || link.Participants.Exists(p => p.Controllable == controllable) || !link.Participants[0].Controllable.CanCreateLink(controllable))
            {
                return false;
            }
            join(link, controllable, true);
            checkExclusiveControl();
            return true;
        }

        /// <summary>
        /// Takes the link apart: its participants leave it, and the links after it move up in
        /// priority.
        /// </summary>
        public void DeleteLink(Link link)
        {
            if (!_links.Remove(link))
            {
                return;
            }
            foreach (Participant participant in link.Participants)
            {
                participant.Controllable.ControlLinks.Remove(link);
                ControlParameter cp = participant.Controllable as ControlParameter;
                if (cp != null && cp.ActiveLink == link)
                {
                    cp.SetActiveLink(cp.ControlLinks.Count > 0 ? cp.ControlLinks[0].LinkID : 0);
                }
            }
            foreach (Link other in _links)
            {
                if (other.Priority > link.Priority)
                {
                    other.Priority--;
                }
            }
            _configMgr.dbManager.DeleteLink(link.LinkID);
            link.delete();
        }

        /// <summary>
        /// Takes the configuration's stored links: each participant joins its link in the order it
        /// did, so that each parameter is driven by the link that drove it.
        /// </summary>
        internal void load(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            Dictionary<uint, Link> links = new Dictionary<uint, Link>();
            foreach (DatabaseManager.LinkRow row in configMgr.dbManager.ReadLinks())
            {
                Link link = row.Selector ? new SelectorLink(row.LinkID) : new Link(row.LinkID);
                link.Name = row.Name;
                link.Priority = row.Priority;
                link.PropertyChanged += onLinkChanged;
                links[row.LinkID] = link;
                _links.Add(link);
                _lastLinkID = row.LinkID;
            }
            foreach (KeyValuePair<uint, uint> participant in configMgr.dbManager.ReadLinkParticipants())
            {
                ControlParameter cp;
                if (links.ContainsKey(participant.Key) && configMgr.ControlParameters.TryGetValue(participant.Value, out cp))
                {
                    join(links[participant.Key], cp, false);
                }
            }
            checkExclusiveControl();
        }

        /// <summary>
        /// Stores the link's name and priority as they change.
        /// </summary>
        private void onLinkChanged(object sender, PropertyChangedEventArgs e)
        {
            Link link = (Link)sender;
            _configMgr.dbManager.UpdateLink(link.LinkID, link.Name, link.Priority);
        }

        private void join(Link link, IControllable controllable, bool store)
        {
            link.Participants.Add(new Participant(controllable));
            controllable.ControlLinks.Add(link);
            ControlParameter cp = controllable as ControlParameter;
            if (store && cp != null)
            {
                _configMgr.dbManager.CreateLinkParticipant(link.LinkID, cp.ControlParameterID);
            }
            if (cp != null && cp.ActiveLink == null)
            {
                cp.SetActiveLink(link.LinkID);
            }
        }
    }
}
