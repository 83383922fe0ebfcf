using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using Elsalix.common.messages;
using Elsalix.common.messages.hostcontrol;
using Elsalix.common.messages.ops;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Model;
using ProtoBuf;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// The connection to a HAL: envelopes go over TCP (to Port) as length-prefixed protobuf, and an
    /// answer carries its request's refId. Answers nobody waits for that carry a hostControlMessage
    /// go to the connected Host. With no HAL connected, what is sent goes nowhere (the last envelope
    /// is kept in LastSent), and a synchronous request is answered at once with no exception, so the
    /// configuration is edited in full offline.
    /// </summary>
    public class RemoteAdapter
    {
        private const string COMPONENT = "Elsalix.Rooster.Comm";
        private const string CLASSNAME = "RemoteAdapter";

        public delegate void ErrorHandler(ElsalixException exception);

        /// <summary>
        /// Raised when the connection breaks (not on Disconnect).
        /// </summary>
        public event ErrorHandler OnError;

        internal delegate void HostControlHandler(HostControlMessage message);

        /// <summary>
        /// Raised for each hostControlMessage that arrives unasked.
        /// </summary>
        internal event HostControlHandler OnHostControlMessage;

        /// <summary>
        /// The TCP port of the HALs' envelopes, a setting of the program.
        /// </summary>
        public static int Port { get; set; } = 5401;

        /// <summary>
        /// How long, in milliseconds, a synchronous request waits for its answer unless told.
        /// </summary>
        public static int SynchTimeout { get; set; } = 10000;

        private int _refId;
        private bool _suppressMessages;
        private Envelope _lastSent;
        private TcpClient _client;
        private Stream _stream;
        private bool _closing;
        private readonly object _writeLock = new object();
        private readonly Dictionary<uint, Waiter> _waiters = new Dictionary<uint, Waiter>();

        private class Waiter
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public Envelope Answer;
        }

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
            get { return _stream != null; }
        }

        /// <summary>
        /// The envelope sent last.
        /// </summary>
        public Envelope LastSent
        {
            get { return _lastSent; }
        }

        /// <summary>
        /// Connects to the HAL at address; throws when nothing answers there.
        /// </summary>
        public void Connect(string address)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, "Connect", "comm", address + ":" + Port);
            TcpClient client = new TcpClient();
            try
            {
                client.Connect(address, Port);
            }
            catch
            {
                client.Close();
                throw;
            }
            _closing = false;
            _client = client;
            Stream stream = client.GetStream();
            _stream = stream;
            Thread reader = new Thread(() => read(stream));
            reader.IsBackground = true;
            reader.Name = "RemoteAdapter " + address;
            reader.Start();
        }

        public void Disconnect()
        {
            _closing = true;
            close();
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
            _lastSent = envelope;
            Stream stream = _stream;
            if (stream == null)
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "SendMessage", "comm",
                    "no HAL connected: " + envelope.command + " refId " + envelope.refId);
                return;
            }
            lock (_writeLock)
            {
                Serializer.SerializeWithLengthPrefix(stream, envelope, PrefixStyle.Base128, 0);
                stream.Flush();
            }
        }

        /// <summary>
        /// Sends and waits for the HAL's answer; with no HAL, the answer is an empty envelope
        /// under the same refId.
        /// </summary>
        public Envelope SendSynchMsg(Envelope envelope)
        {
            return SendSynchMsg(envelope, false, SynchTimeout);
        }

        /// <summary>
        /// Sends and waits up to timeout milliseconds for the answer with the same refId; throws
        /// when none comes. With throwOnException, an answer carrying an exception is thrown too.
        /// </summary>
        public Envelope SendSynchMsg(Envelope envelope, bool throwOnException, int timeout)
        {
            if (!IsConnected || _suppressMessages)
            {
                SendMessage(envelope);
                Envelope offline = new Envelope();
                offline.messageType = envelope.messageType;
                offline.command = envelope.command;
                offline.refId = envelope.refId;
                return offline;
            }
            if (!envelope.refIdSpecified)
            {
                envelope.refId = GetNextRefId();
            }
            Waiter waiter = new Waiter();
            lock (_waiters)
            {
                _waiters[envelope.refId] = waiter;
            }
            try
            {
                SendMessage(envelope);
                if (!waiter.Done.WaitOne(timeout) || waiter.Answer == null)
                {
                    throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SendSynchMsg",
                        "The HAL did not answer refId " + envelope.refId);
                }
            }
            finally
            {
                lock (_waiters)
                {
                    _waiters.Remove(envelope.refId);
                }
            }
            if (throwOnException && waiter.Answer.exceptionMessage != null)
            {
                throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SendSynchMsg",
                    waiter.Answer.exceptionMessage.exception.message);
            }
            return waiter.Answer;
        }

        /// <summary>
        /// Sends a configuration action and waits until the HAL reports its file ready, asking
        /// again for the status every half second for up to a minute.
        /// </summary>
        public Envelope SendConfigStatusSynchMsg(ConfigManager configMgr, Envelope envelope)
        {
            Envelope answer = SendSynchMsg(envelope, false, SynchTimeout);
            string filename = envelope.opsMessages[0].config.filename;
            DateTime deadline = DateTime.Now.AddMinutes(1);
            while (IsConnected && answer.exceptionMessage == null && !isReady(answer))
            {
                if (DateTime.Now > deadline)
                {
                    throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "SendConfigStatusSynchMsg",
                        "The HAL's configuration file is not ready: " + filename);
                }
                Thread.Sleep(500);
                OpsMessage om = new OpsMessage();
                om.messageType = OpsMessage.MessageType.Config;
                om.refId = GetNextRefId();
                om.config = new Configuration();
                om.config.action = Configuration.Action.status;
                om.config.filename = filename;
                Envelope status = new Envelope();
                status.command = Envelope.Command.get;
                status.messageType = Envelope.MessageType.OpsMessage;
                status.opsMessages.Add(om);
                answer = SendSynchMsg(status, false, SynchTimeout);
            }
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

        private static bool isReady(Envelope answer)
        {
            return answer.opsMessages.Count > 0 && answer.opsMessages[0].config != null
                && answer.opsMessages[0].config.status == Configuration.Status.ready;
        }

        // Reads the answers until the connection ends.
        private void read(Stream stream)
        {
            Exception failure = null;
            try
            {
                Envelope envelope;
                while ((envelope = Serializer.DeserializeWithLengthPrefix<Envelope>(stream, PrefixStyle.Base128, 0)) != null)
                {
                    Waiter waiter = null;
                    lock (_waiters)
                    {
                        _waiters.TryGetValue(envelope.refId, out waiter);
                    }
                    if (waiter != null)
                    {
                        waiter.Answer = envelope;
                        waiter.Done.Set();
                    }
                    else if (envelope.hostControlMessage != null)
                    {
                        HostControlHandler handler = OnHostControlMessage;
                        if (handler != null)
                            handler(envelope.hostControlMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                failure = ex;
            }
            if (_stream != stream || _closing)
            {
                return;
            }
            close();
            ElsalixException error = new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "read",
                "The connection to the HAL ended" + (failure != null ? ": " + failure.Message : ""));
            Logger.log(error);
            ErrorHandler onError = OnError;
            if (onError != null)
                onError(error);
        }

        private void close()
        {
            TcpClient client = _client;
            _client = null;
            _stream = null;
            if (client != null)
            {
                client.Close();
            }
            lock (_waiters)
            {
                foreach (Waiter waiter in _waiters.Values)
                {
                    waiter.Done.Set();
                }
            }
        }
    }
}
