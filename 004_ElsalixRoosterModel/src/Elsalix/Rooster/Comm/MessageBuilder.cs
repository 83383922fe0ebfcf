using System.Collections.Generic;

using Elsalix.common.messages;
using Elsalix.common.messages.ops;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// Gathers the ops messages that one change produces into one envelope for the HAL. The
    /// outermost StartMessage opens the group and returns true; nested ones return false. Each
    /// SendMessage closes one StartMessage: given true it sends the group at once; given false
    /// (or no flag) it sends only when it closes the outermost one, so callers that keep
    /// StartMessage's result and callers that don't both send at the end of their change.
    /// Messages added while no group is open wait for the next send.
    /// </summary>
    public static class MessageBuilder
    {
        private static readonly object _lock = new object();
        private static bool _active;
        private static int _depth;
        private static List<OpsMessage> _messages = new List<OpsMessage>();

        /// <summary>
        /// Opens the group unless one is open; true when this call opened it.
        /// </summary>
        public static bool StartMessage()
        {
            lock (_lock)
            {
                _depth++;
                if (_active)
                {
                    return false;
                }
                _active = true;
                return true;
            }
        }

        public static bool Active()
        {
            lock (_lock)
            {
                return _active;
            }
        }

        public static bool HasMessage()
        {
            lock (_lock)
            {
                return _messages.Count > 0;
            }
        }

        /// <summary>
        /// Whether a message of the type is waiting to be sent.
        /// </summary>
        public static bool HasMessage(OpsMessage.MessageType type)
        {
            lock (_lock)
            {
                return _messages.Exists(m => m.messageType == type);
            }
        }

        public static void AddWriteMessage(OpsMessage message)
        {
            lock (_lock)
            {
                _messages.Add(message);
            }
        }

        /// <summary>
        /// The web pages' changes (and the file synchronizer's) go with the group of the change.
        /// </summary>
        public static void AddWCSyncMessage(OpsMessage message)
        {
            AddWriteMessage(message);
        }

        public static void SendMessage(ConfigManager configMgr)
        {
            SendMessage(configMgr, false);
        }

        /// <summary>
        /// Closes one StartMessage. When send is true, or this closes the outermost one, closes the
        /// group and hands what it gathered to the adapter as one envelope. reloadPCOps is not used
        /// by this builder.
        /// </summary>
        public static void SendMessage(ConfigManager configMgr, bool send, bool reloadPCOps = false)
        {
            Envelope envelope = null;
            lock (_lock)
            {
                _depth = _depth > 0 ? _depth - 1 : 0;
                if (!send && _depth > 0)
                {
                    return;
                }
                _active = false;
                if (_messages.Count > 0)
                {
                    envelope = new Envelope();
                    envelope.messageType = Envelope.MessageType.OPERATIONAL;
                    envelope.command = Envelope.Command.RAW_MESSAGE;
                    envelope.opsMessages.AddRange(_messages);
                    _messages.Clear();
                }
            }
            if (envelope != null)
            {
                configMgr.adapter.SendMessage(envelope);
            }
        }
    }
}
