using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One member of a link: the controllable object it ties in.
    /// </summary>
    public class Participant
    {
        private IControllable _controllable;

        internal Participant(IControllable controllable)
        {
            _controllable = controllable;
        }

        public IControllable Controllable
        {
            get { return _controllable; }
        }

        public Type ControllableType
        {
            get { return _controllable.type; }
        }
    }
}
