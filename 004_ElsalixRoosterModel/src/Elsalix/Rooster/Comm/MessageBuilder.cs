using System.Collections.Generic;

using Elsalix.common.messages;
using Elsalix.common.messages.ops;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// Gathers the ops messages that one change produces into one envelope for the HAL. The
    /// outermost StartMessage opens the group and returns true; nested ones return false, and a
    /// SendMessage given false leaves the group open, so only the outermost caller sends.
    /// Messages added while no group is open wait for the next send.
    /// </summary>
    public static class MessageBuilder
    {
        private static readonly object _lock = new object();
        private static bool _active;
        private static List<OpsMessage> _messages = new List<OpsMessage>();

        /// <summary>
        /// Opens the group unless one is open; true when this call opened it.
        /// </summary>
        public static bool StartMessage()
        {
            lock (_lock)
            {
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

        public static void SendMessage(ConfigManager configMgr)
        {
            SendMessage(configMgr, true);
        }

        /// <summary>
        /// When send is true, closes the group and hands what it gathered to the adapter as one
        /// envelope. reloadPCOps is not used by this builder.
        /// </summary>
        public static void SendMessage(ConfigManager configMgr, bool send, bool reloadPCOps = false)
        {
            Envelope envelope = null;
            lock (_lock)
            {
                if (!send)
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
