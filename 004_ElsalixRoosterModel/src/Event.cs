namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A scheduled event: the kind of control it drives, and its message.
    /// </summary>
    public class Event
    {
        private EventControlMode _controlType;
        private Elsalix.common.messages.model.Event _message;

        internal Event(EventControlMode controlType, Elsalix.common.messages.model.Event message)
        {
            _controlType = controlType;
            _message = message;
        }

        public EventControlMode ControlType
        {
            get { return _controlType; }
        }

        internal Elsalix.common.messages.model.Event message
        {
            get { return _message; }
        }
    }
}
