using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    /// <summary>
    /// A participant of a link as the link controls list it, under its display name.
    /// </summary>
    public class Participant_VM : ParticipantName_VM
    {
        public Participant_VM(Participant participant)
            : base(participant.Controllable)
        {
            Participant = participant;
        }

        public Participant Participant { get; private set; }
    }
}
