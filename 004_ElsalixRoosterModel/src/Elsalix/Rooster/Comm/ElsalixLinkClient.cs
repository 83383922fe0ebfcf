using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Elsalix.common.messages.discovery;
using Elsalix.ElsalixFrame.Utilities;
using ProtoBuf;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// The discovery channel to the HALs: one HostDiscoveryMessage per UDP datagram. Requests for
    /// records go to the discovery address (the network's broadcast address in the field, a setting);
    /// what is sent to one HAL goes to the address its record came from.
    /// </summary>
    public class ElsalixLinkClient
    {
        private const string COMPONENT = "Elsalix.Rooster.Comm";
        private const string CLASSNAME = "ElsalixLinkClient";

        public delegate void MessageHandler(HostDiscoveryMessage message, IPEndPoint from);

        /// <summary>
        /// Raised, on the client's own thread, for each message that arrives.
        /// </summary>
        public event MessageHandler OnMessage;

        private readonly UdpClient _udp;
        private readonly IPEndPoint _discovery;
        private readonly Dictionary<string, IPEndPoint> _hals = new Dictionary<string, IPEndPoint>();
        private int _refId;

        /// <summary>
        /// Listens on listenAddress:listenPort (0: any free port) and asks discovery for records.
        /// </summary>
        public ElsalixLinkClient(IPAddress listenAddress, int listenPort, IPEndPoint discovery)
        {
            _discovery = discovery;
            _udp = new UdpClient(new IPEndPoint(listenAddress, listenPort));
            _udp.EnableBroadcast = true;
            Thread reader = new Thread(read);
            reader.IsBackground = true;
            reader.Name = CLASSNAME;
            reader.Start();
        }

        /// <summary>
        /// Asks every HAL at the discovery address for its record.
        /// </summary>
        public void SendConnectionRequest()
        {
            send(HostDiscoveryMessage.MessageType.ConnectionRequest, m => m.connectionRequest = new ConnectionRequest(), _discovery);
        }

        /// <summary>
        /// Asks the HAL at address for its record.
        /// </summary>
        public void SendConnectionRequest(IPEndPoint address)
        {
            send(HostDiscoveryMessage.MessageType.ConnectionRequest, m => m.connectionRequest = new ConnectionRequest(), address);
        }

        /// <summary>
        /// Turns the HAL's locate LED on or off.
        /// </summary>
        public void SendLocate(string mac, bool on)
        {
            if (on)
                send(HostDiscoveryMessage.MessageType.Locate, m => m.locate = new Locate(), halAddress(mac));
            else
                send(HostDiscoveryMessage.MessageType.Delocate, m => m.delocate = new Delocate(), halAddress(mac));
        }

        public void SendDisplayName(string mac, string name)
        {
            send(HostDiscoveryMessage.MessageType.Rename, m => m.rename = new Rename { displayName = name }, halAddress(mac));
        }

        public void Close()
        {
            _udp.Close();
        }

        /// <summary>
        /// Where the HAL's record came from.
        /// </summary>
        internal void addHal(string mac, IPEndPoint address)
        {
            lock (_hals)
            {
                _hals[mac] = address;
            }
        }

        private IPEndPoint halAddress(string mac)
        {
            lock (_hals)
            {
                IPEndPoint address;
                if (!_hals.TryGetValue(mac, out address))
                    throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "halAddress", "No HAL found with MAC " + mac);
                return address;
            }
        }

        private void send(HostDiscoveryMessage.MessageType type, Action<HostDiscoveryMessage> fill, IPEndPoint to)
        {
            HostDiscoveryMessage message = new HostDiscoveryMessage();
            message.messageType = type;
            message.refId = (uint)Interlocked.Increment(ref _refId);
            fill(message);
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.Serialize(stream, message);
                _udp.Send(stream.ToArray(), (int)stream.Length, to);
            }
        }

        private void read()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] datagram;
                try
                {
                    datagram = _udp.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException ex)
                {
                    if (ex.SocketErrorCode == SocketError.Interrupted || ex.SocketErrorCode == SocketError.OperationAborted)
                        return;
                    continue;   // an ICMP "unreachable" for an earlier send
                }
                try
                {
                    HostDiscoveryMessage message = Serializer.Deserialize<HostDiscoveryMessage>(new MemoryStream(datagram));
                    MessageHandler handler = OnMessage;
                    if (handler != null)
                        handler(message, from);
                }
                catch (Exception ex)
                {
                    Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "read", "discovery", "Dropped a message from " + from + ": " + ex.Message);
                }
            }
        }
    }
}
