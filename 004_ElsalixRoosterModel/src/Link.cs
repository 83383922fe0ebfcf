using System.Collections.Generic;

using Elsalix.ElsalixFrame.MVVM;

using OpsMessage = Elsalix.common.messages.ops.OpsMessage;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Ties the values of its participants together.
    /// </summary>
    public partial class Link : ObservableObject
    {
        #region Fields
        private uint _linkID;
        private List<Participant> _participants = new List<Participant>();
        private bool _isUnderExclusiveControl;
        #endregion

        internal Link(uint linkID) : base(true)
        {
            _linkID = linkID;
        }

        #region Properties
        public uint LinkID
        {
            get { return _linkID; }
        }

        public List<Participant> Participants
        {
            get { return _participants; }
        }

        /// <summary>
        /// Set while one participant holds the link exclusively, as a momentary toggle does.
        /// </summary>
        public bool IsUnderExclusiveControl
        {
            get { return _isUnderExclusiveControl; }
            internal set { _isUnderExclusiveControl = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The message that writes the link's participants to the HAL.
        /// </summary>
        internal virtual OpsMessage getLinkMessage()
        {
            OpsMessage om = new OpsMessage();
            om.messageType = OpsMessage.MessageType.CONTROL;
            foreach (Participant participant in _participants)
            {
                ControlParameter cp = participant.Controllable as ControlParameter;
                if (cp != null && cp.ParentControl != null && cp.ParentControl.parentList != null)
                {
                    om.devices.Add(cp.getControlParameterMessage(Elsalix.common.messages.ops.Device.Action.SET).devices[0]);
                }
            }
            return om;
        }

        /// <summary>
        /// Lets the participants' controls recheck whether they can be edited.
        /// </summary>
        internal void checkParticipantsIsEditEnabled()
        {
            foreach (Participant participant in _participants)
            {
                ControlParameter cp = participant.Controllable as ControlParameter;
                if (cp != null && cp.ParentControl != null)
                {
                    cp.ParentControl.raiseIsEditEnabled();
                }
            }
        }
        #endregion
    }
}
