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

        /// <summary>
        /// A HAL's time stamp (seconds since 1970-01-01 of its clock) as a date and time.
        /// </summary>
        internal static System.DateTime getDateTime(ulong timeStamp)
        {
            return new System.DateTime(1970, 1, 1).AddSeconds(timeStamp);
        }
    }
}
