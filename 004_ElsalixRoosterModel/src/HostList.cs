using System.Collections.Generic;
using System.Linq;
using System.Net;

using Elsalix.common.messages.discovery;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The HALs found on the network, one Host per MAC, kept up to date from the discovery
    /// messages: a record creates or updates its Host, an announcement of a HAL asks it for its
    /// record, and a HAL's locate answers set its Host's Locate.
    /// </summary>
    public class HostList : ElsalixObservableCollection<Host>
    {
        private readonly ConfigManager _configMgr;
        private readonly Dictionary<string, string> _senders = new Dictionary<string, string>();   // address of each HAL -> its MAC

        /// <summary>
        /// Listens on listenAddress:listenPort (0: any free port) and asks the HALs at discovery
        /// for their records; both are settings of the program.
        /// </summary>
        public HostList(ConfigManager configMgr, IPAddress listenAddress, int listenPort, IPEndPoint discovery)
        {
            _configMgr = configMgr;
            elsalixLinkClient = new ElsalixLinkClient(listenAddress, listenPort, discovery);
            elsalixLinkClient.OnMessage += receive;
        }

        public ElsalixLinkClient elsalixLinkClient { get; private set; }

        /// <summary>
        /// Asks the HALs for their records.
        /// </summary>
        public void Discover()
        {
            elsalixLinkClient.SendConnectionRequest();
        }

        public Host FindHost(string mac)
        {
            lock (this)
            {
                return this.FirstOrDefault(h => h.MAC == mac);
            }
        }

        public void Close()
        {
            elsalixLinkClient.Close();
            foreach (Host host in this)
                host.delete();
        }

        private void receive(HostDiscoveryMessage message, IPEndPoint from)
        {
            switch (message.messageType)
            {
                case HostDiscoveryMessage.MessageType.HostRecord:
                    if (message.hostRecord != null)
                        receiveHostRecord(message.hostRecord, from);
                    break;

                case HostDiscoveryMessage.MessageType.BroadcastAnnouncement:
                    elsalixLinkClient.SendConnectionRequest(from);
                    break;

                case HostDiscoveryMessage.MessageType.Locate:
                case HostDiscoveryMessage.MessageType.Delocate:
                    Host located = this.FirstOrDefault(h => h.MAC == macOf(from));
                    if (located != null)
                        located.receiveLocate(message.messageType == HostDiscoveryMessage.MessageType.Locate);
                    break;
            }
        }

        private void receiveHostRecord(HostRecord record, IPEndPoint from)
        {
            elsalixLinkClient.addHal(record.mac, from);
            lock (this)
            {
                _senders[from.ToString()] = record.mac;
            }
            Host host = FindHost(record.mac);
            if (host == null)
            {
                host = new Host(_configMgr, this, record);
                lock (this)
                {
                    Add(host);
                }
            }
            else
            {
                host.receiveHostRecord(record);
            }
        }

        private string macOf(IPEndPoint from)
        {
            lock (this)
            {
                string mac;
                return _senders.TryGetValue(from.ToString(), out mac) ? mac : null;
            }
        }
    }
}
