using System.Threading;

using Elsalix.common.messages;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// The connection to a HAL. With no HAL connected, what is sent goes nowhere (the last
    /// envelope is kept in LastSent), and a synchronous request is answered at once with no
    /// exception, so the configuration is edited in full offline.
    /// </summary>
    public class RemoteAdapter
    {
        private const string COMPONENT = "Elsalix.Rooster.Comm";
        private const string CLASSNAME = "RemoteAdapter";

        private int _refId;
        private bool _suppressMessages;
        private Envelope _lastSent;

        /// <summary>
        /// While set, nothing is sent.
        /// </summary>
        public bool SuppressMessages
        {
            get { return _suppressMessages; }
            set { _suppressMessages = value; }
        }

        public bool IsConnected
        {
            get { return false; }
        }

        /// <summary>
        /// The envelope sent last.
        /// </summary>
        public Envelope LastSent
        {
            get { return _lastSent; }
        }

        public uint GetNextRefId()
        {
            return (uint)Interlocked.Increment(ref _refId);
        }

        public void SendMessage(Envelope envelope)
        {
            if (_suppressMessages)
            {
                return;
            }
            if (!envelope.refIdSpecified)
            {
                envelope.refId = GetNextRefId();
            }
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "SendMessage", "comm",
                "no HAL connected: " + envelope.command + " refId " + envelope.refId);
            _lastSent = envelope;
        }

        /// <summary>
        /// Sends and waits for the HAL's answer; with no HAL, the answer is an empty envelope
        /// under the same refId.
        /// </summary>
        public Envelope SendSynchMsg(Envelope envelope)
        {
            SendMessage(envelope);
            Envelope answer = new Envelope();
            answer.messageType = envelope.messageType;
            answer.command = envelope.command;
            answer.refId = envelope.refId;
            return answer;
        }

        /// <summary>
        /// An envelope that carries SQL to the HAL's copy of the configuration.
        /// </summary>
        public Envelope CreateSyncUpdateMsg(string sql)
        {
            Envelope envelope = new Envelope();
            envelope.messageType = Envelope.MessageType.OPERATIONAL;
            envelope.command = Envelope.Command.SYNC_UPDATE;
            envelope.refId = GetNextRefId();
            envelope.sql = sql;
            return envelope;
        }
    }
}
