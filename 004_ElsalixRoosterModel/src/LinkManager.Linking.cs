namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Links made between two controllables and taken apart again.
    /// </summary>
    public partial class LinkManager
    {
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
            join(link, source);
            join(link, target);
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
            join(link, controllable);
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
            link.delete();
        }

        private static void join(Link link, IControllable controllable)
        {
            link.Participants.Add(new Participant(controllable));
            controllable.ControlLinks.Add(link);
            ControlParameter cp = controllable as ControlParameter;
            if (cp != null && cp.ActiveLink == null)
            {
                cp.SetActiveLink(link.LinkID);
            }
        }
    }
}
