/*
 * Holds the configuration's links and works out which of them a momentary toggle holds
 * exclusively. CreateLink, AddToLink and load call that recheck after they change participants, so
 * it runs over every link each time.
 */
namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's links.
    /// </summary>
    public partial class LinkManager
    {
        private LinkList _links = new LinkList();

        public LinkList Links
        {
            get { return _links; }
        }

        /// <summary>
        /// Marks each link that a momentary toggle drives as under exclusive control.
        /// </summary>
        internal void checkExclusiveControl()
        {
            foreach (Link link in _links)
            {
                // Starts false for every link, so a link that lost its momentary toggle is cleared
                // on the next recheck.
                bool exclusive = false;
                foreach (Participant participant in link.Participants)
                {
                    ControlParameter cp = participant.Controllable as ControlParameter;
                    if (cp != null && cp.ParentControl != null && cp.ParentControl.ControlTypeID == ControlType.Toggle &&
                        cp.ParentControl.ToggleType != null && cp.ParentControl.SwitchType == SwitchType.Momentary)
                    {
                        exclusive = true;
                    }
                }
                link.IsUnderExclusiveControl = exclusive;
            }
        }
    }
}
