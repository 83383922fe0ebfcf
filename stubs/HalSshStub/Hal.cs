// The HAL side of the stand-in (stubs/HalSshStub): discovery over UDP (one HostDiscoveryMessage a
// datagram), envelopes over TCP (length-prefixed protobuf, an answer under its request's refId),
// and the HAL's state that both change: its record, network settings, clock, exclusive access,
// and its own copy of the configuration (FOLDER/config/config.hal), to which the sync updates'
// SQL is applied. Every answer is computed from that state and from what was sent.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;
using Elsalix.common.messages.hostcontrol;
using Elsalix.common.messages.ops;
using ProtoBuf;
using HcDHCPStatus = Elsalix.common.messages.hostcontrol.DHCPStatus;
using HcIP = Elsalix.common.messages.hostcontrol.IPAddress;
using IPAddress = System.Net.IPAddress;
using OpsDevice = Elsalix.common.messages.ops.Device;

namespace HalSshStub
{
    internal sealed class Hal
    {
        private readonly object _lock = new object();
        private readonly string _root;
        private readonly IPAddress _address;

        // The record.
        private readonly string _mac;
        private readonly int _model;
        private int[] _version;
        private string _displayName;
        private bool _locate;

        // Network settings.
        private string _hostName = "hal";
        private bool _dhcpEnabled;
        private DateTime _dhcpChanged = DateTime.UtcNow;
        private readonly List<HcIP> _staticIPs = new List<HcIP>();
        private List<string> _gateways = new List<string>();
        private List<string> _dnss = new List<string>();

        // Clock: the HAL's time is this machine's plus an offset.
        private TimeSpan _clockOffset = TimeSpan.Zero;
        private uint _clockMode = 1;
        private string _ntpServer = "pool.ntp.org";
        private string _timeZone = "UTC";
        private TimeStatus.State _clockState = TimeStatus.State.NotSynchronized;
        private DateTime _clockChanged = DateTime.UtcNow;

        private Connection _exclusive;
        private readonly List<Connection> _connections = new List<Connection>();
        private readonly HashSet<IPEndPoint> _peers = new HashSet<IPEndPoint>();
        private UdpClient _udp;

        public Hal(string root, IPAddress address, string mac, int model, int[] version, string name)
        {
            _root = root;
            _address = address;
            _mac = mac;
            _model = model;
            _version = version;
            _displayName = name;
        }

        private string ConfigPath => Path.Combine(_root, "config", "config.hal");

        public void Start(int discoveryPort, int envelopePort)
        {
            _udp = new UdpClient(new IPEndPoint(_address, discoveryPort));
            var tcp = new TcpListener(_address, envelopePort);
            tcp.Start();
            Console.Out.WriteLine($"hal discovery on {_address}:{((IPEndPoint)_udp.Client.LocalEndPoint).Port}, envelopes on {_address}:{((IPEndPoint)tcp.LocalEndpoint).Port}");
            Console.Out.Flush();
            new Thread(Discovery) { IsBackground = true }.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var connection = new Connection(this, tcp.AcceptTcpClient());
                    lock (_lock) _connections.Add(connection);
                    new Thread(connection.Run) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        #region Discovery

        private void Discovery()
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] datagram;
                try { datagram = _udp.Receive(ref from); }
                catch (SocketException) { continue; }
                HostDiscoveryMessage request;
                try { request = Serializer.Deserialize<HostDiscoveryMessage>(new MemoryStream(datagram)); }
                catch (Exception ex) { Console.Error.WriteLine($"discovery: {ex.Message}"); continue; }
                var answer = new HostDiscoveryMessage { messageType = request.messageType, refId = request.refId };
                lock (_lock)
                {
                    _peers.Add(from);
                    switch (request.messageType)
                    {
                        case HostDiscoveryMessage.MessageType.ConnectionRequest:
                            answer.messageType = HostDiscoveryMessage.MessageType.HostRecord;
                            answer.hostRecord = Record();
                            break;
                        case HostDiscoveryMessage.MessageType.Rename:
                            if (request.rename != null) _displayName = request.rename.displayName;
                            answer.messageType = HostDiscoveryMessage.MessageType.HostRecord;
                            answer.hostRecord = Record();
                            break;
                        case HostDiscoveryMessage.MessageType.Locate:
                            _locate = true;
                            answer.locate = new Locate();
                            break;
                        case HostDiscoveryMessage.MessageType.Delocate:
                            _locate = false;
                            answer.delocate = new Delocate();
                            break;
                        default:
                            continue;   // not answered by this stand-in
                    }
                }
                Send(answer, from);
            }
        }

        private void Send(HostDiscoveryMessage message, IPEndPoint to)
        {
            var stream = new MemoryStream();
            Serializer.Serialize(stream, message);
            _udp.Send(stream.ToArray(), (int)stream.Length, to);
        }

        private HostRecord Record()
        {
            var record = new HostRecord
            {
                mac = _mac,
                llAddress = _address.ToString(),
                hostModel = _model,
                version = new Elsalix.common.messages.discovery.Version
                {
                    major = (uint)_version[0], minor = (uint)_version[1], revision = (uint)_version[2], build = (uint)_version[3]
                },
                displayName = _displayName,
                hostName = _hostName,
                dhcpEnabled = _dhcpEnabled,
                timeZone = _timeZone,
                ntpServer = _ntpServer,
            };
            record.staticAddresses.AddRange(_staticIPs.Select(a => a.ip));
            return record;
        }

        #endregion

        #region Envelopes

        private sealed class Connection
        {
            private readonly Hal _hal;
            private readonly TcpClient _client;
            private readonly Stream _stream;

            public Connection(Hal hal, TcpClient client)
            {
                _hal = hal;
                _client = client;
                _stream = client.GetStream();
            }

            public void Run()
            {
                try
                {
                    Envelope request;
                    while ((request = Serializer.DeserializeWithLengthPrefix<Envelope>(_stream, PrefixStyle.Base128, 0)) != null)
                    {
                        Envelope answer;
                        try
                        {
                            answer = _hal.Answer(this, request);
                        }
                        catch (Exception ex)
                        {
                            answer = new Envelope
                            {
                                messageType = Envelope.MessageType.Exception,
                                command = request.command,
                                exceptionMessage = new ExceptionMessage { exception = new ExceptionMessage.Exception { message = ex.Message } },
                            };
                        }
                        answer.refId = request.refId;
                        lock (this)
                        {
                            Serializer.SerializeWithLengthPrefix(_stream, answer, PrefixStyle.Base128, 0);
                            _stream.Flush();
                        }
                    }
                }
                catch (Exception) when (!_client.Connected) { }
                catch (IOException) { }
                finally
                {
                    Close();
                }
            }

            public void Close()
            {
                _client.Close();
                lock (_hal._lock)
                {
                    _hal._connections.Remove(this);
                    if (_hal._exclusive == this) _hal._exclusive = null;
                }
            }
        }

        private Envelope Answer(Connection connection, Envelope request)
        {
            var answer = new Envelope { messageType = request.messageType, command = request.command };
            lock (_lock)
            {
                if (request.messageType == Envelope.MessageType.HostControl)
                {
                    answer.hostControlMessage = HostControl(connection, request.command, request.hostControlMessage
                        ?? throw new InvalidDataException("no hostControlMessage"));
                    return answer;
                }
                if (request.command == Envelope.Command.SYNC_UPDATE)
                {
                    Execute(request.sql, null);
                }
                foreach (OpsMessage om in request.opsMessages)
                {
                    answer.opsMessages.Add(Ops(om));
                }
            }
            return answer;
        }

        private HostControlMessage HostControl(Connection connection, Envelope.Command command, HostControlMessage request)
        {
            var answer = new HostControlMessage { messageType = request.messageType };
            bool set = command == Envelope.Command.SET;
            switch (request.messageType)
            {
                case HostControlMessage.MessageType.DeviceSetup:
                    if (set && request.deviceSetup != null) ApplySetup(request.deviceSetup);
                    answer.deviceSetup = Setup();
                    break;
                case HostControlMessage.MessageType.DHCPRenew:
                    if (!_dhcpEnabled) throw new InvalidOperationException("DHCP is disabled");
                    _dhcpChanged = DateTime.UtcNow;
                    answer.messageType = HostControlMessage.MessageType.DHCPStatus;
                    answer.dhcpStatus = Dhcp();
                    break;
                case HostControlMessage.MessageType.DHCPStatus:
                    answer.dhcpStatus = Dhcp();
                    break;
                case HostControlMessage.MessageType.ClockTime:
                    if (set)
                    {
                        if (!request.timeSpecified) throw new InvalidDataException("no time");
                        _clockOffset = Epoch.AddSeconds(request.time) - DateTime.UtcNow;
                        _clockState = TimeStatus.State.NotSynchronized;
                        _clockChanged = DateTime.UtcNow;
                    }
                    answer.time = Now();
                    break;
                case HostControlMessage.MessageType.NTPUpdate:
                    // This machine's clock stands in for the NTP server.
                    _clockOffset = TimeSpan.Zero;
                    _clockState = TimeStatus.State.Synchronized;
                    _clockChanged = DateTime.UtcNow;
                    answer.messageType = HostControlMessage.MessageType.TimeStatus;
                    answer.timeStatus = Clock();
                    break;
                case HostControlMessage.MessageType.TimeStatus:
                    answer.timeStatus = Clock();
                    break;
                case HostControlMessage.MessageType.OpenExclusiveConnection:
                    if (_exclusive != null && _exclusive != connection)
                        throw new InvalidOperationException("another connection holds the HAL");
                    _exclusive = connection;
                    answer.openExclusiveConnection = new OpenExclusiveConnection();
                    break;
            }
            return answer;
        }

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private ulong Now() => (ulong)(DateTime.UtcNow + _clockOffset - Epoch).TotalSeconds;

        private static ulong Stamp(DateTime utc) => (ulong)(utc - Epoch).TotalSeconds;

        private void ApplySetup(DeviceSetup setup)
        {
            // Everything is checked before anything changes.
            var ips = setup.staticIPs?.ips.Select(ip => { IPAddress.Parse(ip.ip); return new HcIP { ip = ip.ip, subnetMask = ip.subnetMaskSpecified ? ip.subnetMask : 24 }; }).ToList();
            setup.staticGateways?.ips.ForEach(ip => IPAddress.Parse(ip));
            setup.staticDNSs?.ips.ForEach(ip => IPAddress.Parse(ip));
            if (ips != null && ips.Any(ip => ip.subnetMask > 32)) throw new InvalidDataException("subnet mask out of range");

            if (setup.hostNames != null && setup.hostNames.hostNameSpecified) _hostName = setup.hostNames.hostName;
            if (setup.hostNames != null && setup.hostNames.displayNameSpecified) _displayName = setup.hostNames.displayName;
            if (setup.dhcpEnabledSpecified && setup.dhcpEnabled != _dhcpEnabled)
            {
                _dhcpEnabled = setup.dhcpEnabled;
                _dhcpChanged = DateTime.UtcNow;
            }
            if (ips != null) { _staticIPs.Clear(); _staticIPs.AddRange(ips); }
            if (setup.staticGateways != null) _gateways = setup.staticGateways.ips.ToList();
            if (setup.staticDNSs != null) _dnss = setup.staticDNSs.ips.ToList();
            if (setup.timeConfig != null)
            {
                if (setup.timeConfig.modeSpecified) _clockMode = setup.timeConfig.mode;
                if (setup.timeConfig.ntpServerSpecified) _ntpServer = setup.timeConfig.ntpServer;
                if (setup.timeConfig.zone != null) _timeZone = setup.timeConfig.zone.timeZone;
            }
        }

        private DeviceSetup Setup()
        {
            var setup = new DeviceSetup
            {
                hostNames = new HostNames { hostName = _hostName, displayName = _displayName },
                dhcpEnabled = _dhcpEnabled,
                linkLocalIP = new LinkLocalIP { ip = new HcIP { ip = _address.ToString(), subnetMask = 16 } },
                staticIPs = new StaticIPs(),
                staticGateways = new StaticGateways(),
                staticDNSs = new StaticDNSs(),
                timeConfig = new TimeConfig { mode = _clockMode, ntpServer = _ntpServer, zone = new TimeZoneConfig { timeZone = _timeZone } },
            };
            setup.staticIPs.ips.AddRange(_staticIPs.Select(a => new HcIP { ip = a.ip, subnetMask = a.subnetMask }));
            setup.staticGateways.ips.AddRange(_gateways);
            setup.staticDNSs.ips.AddRange(_dnss);
            return setup;
        }

        // With DHCP on, the lease is this stand-in's own address, renewed when asked.
        private HcDHCPStatus Dhcp()
        {
            var status = new HcDHCPStatus { timeStamp = Stamp(_dhcpChanged) };
            if (!_dhcpEnabled)
            {
                status.state = HcDHCPStatus.State.Disabled;
                return status;
            }
            status.state = HcDHCPStatus.State.Bound;
            status.lease = new DHCPLease { domain = "local", address = new HcIP { ip = _address.ToString(), subnetMask = 8 } };
            return status;
        }

        private TimeStatus Clock() => new TimeStatus { state = _clockState, time = Now(), timeStamp = Stamp(_clockChanged) };

        private OpsMessage Ops(OpsMessage request)
        {
            var answer = new OpsMessage { messageType = request.messageType, refId = request.refId };
            switch (request.messageType)
            {
                case OpsMessage.MessageType.Config:
                    var config = request.config ?? throw new InvalidDataException("no config");
                    string file = Path.GetFullPath(Path.Combine(_root, config.filename.TrimStart('/')));
                    if (config.action == Configuration.Action.upload)
                    {
                        if (!File.Exists(ConfigPath)) throw new FileNotFoundException("the HAL holds no configuration");
                        File.Copy(ConfigPath, file, true);
                    }
                    answer.config = new Configuration
                    {
                        action = config.action, filename = config.filename,
                        status = File.Exists(file) ? Configuration.Status.ready : Configuration.Status.busy,
                    };
                    break;
                case OpsMessage.MessageType.PERIPHERAL:
                    foreach (OpsDevice device in request.devices)
                    {
                        var answered = new OpsDevice { deviceId = device.deviceId, action = device.action };
                        foreach (var pp in device.peripheralParameters)
                        {
                            if (device.action == OpsDevice.Action.READ_PARAMETER || device.action == OpsDevice.Action.READ)
                            {
                                object value = Execute("SELECT Value FROM PeripheralParameter WHERE PeripheralParameterID = @id", pp.peripheralParameterId);
                                var read = new OpsDevice.PeripheralParameter { peripheralParameterId = pp.peripheralParameterId };
                                if (value != null && value != DBNull.Value) read.value = Convert.ToString(value);
                                answered.peripheralParameters.Add(read);
                            }
                            else
                            {
                                Execute("UPDATE PeripheralParameter SET Value = @value WHERE PeripheralParameterID = @id",
                                    pp.peripheralParameterId, pp.valueSpecified ? pp.value : null);
                                answered.peripheralParameters.Add(pp);
                            }
                        }
                        answer.devices.Add(answered);
                    }
                    break;
                default:
                    // Device and control values live in the HAL's running state; this stand-in
                    // keeps them as sent and answers with them.
                    answer.devices.AddRange(request.devices);
                    answer.routeTableUpdate = request.routeTableUpdate;
                    break;
            }
            return answer;
        }

        // Runs SQL on the HAL's copy of the configuration; returns the first value read.
        private object Execute(string sql, uint? id, string value = null)
        {
            if (!File.Exists(ConfigPath)) throw new FileNotFoundException("the HAL holds no configuration");
            var builder = new SQLiteConnectionStringBuilder { DataSource = ConfigPath, Pooling = false, FailIfMissing = true };
            using (var connection = new SQLiteConnection(builder.ConnectionString))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                {
                    if (id != null) command.Parameters.AddWithValue("@id", id.Value);
                    command.Parameters.AddWithValue("@value", value);
                    return command.ExecuteScalar();
                }
            }
        }

        #endregion

        #region Commands run over SSH

        /// <summary>
        /// "reboot": shortly after, every connection ends, locate and exclusive access with them,
        /// the clock loses its sync; then the HAL announces itself to those it has heard from.
        /// </summary>
        public void Reboot()
        {
            new Thread(() =>
            {
                Thread.Sleep(300);   // the command is answered before the HAL goes down
                List<Connection> connections;
                lock (_lock)
                {
                    connections = _connections.ToList();
                    _locate = false;
                    _clockState = TimeStatus.State.NotSynchronized;
                    _clockChanged = DateTime.UtcNow;
                }
                connections.ForEach(c => c.Close());
                Thread.Sleep(500);
                List<IPEndPoint> peers;
                lock (_lock) peers = _peers.ToList();
                foreach (var peer in peers)
                {
                    Send(new HostDiscoveryMessage
                    {
                        messageType = HostDiscoveryMessage.MessageType.BroadcastAnnouncement,
                        broadcastAnnouncement = new BroadcastAnnouncement { mac = _mac },
                    }, peer);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// "halupdate PATH": installs the package at PATH into FOLDER/firmware; a package named
        /// MODEL-A.B.C.D.halpkg of this HAL's kind gives the HAL that version.
        /// </summary>
        public string Install(string remote)
        {
            string package = Path.GetFullPath(Path.Combine(_root, remote.TrimStart('/')));
            if (!package.StartsWith(_root + Path.DirectorySeparatorChar) || !File.Exists(package))
                throw new FileNotFoundException($"halupdate: {remote}: No such file");
            string name = Path.GetFileName(package);
            Directory.CreateDirectory(Path.Combine(_root, "firmware"));
            File.Move(package, Path.Combine(_root, "firmware", name), true);
            var m = System.Text.RegularExpressions.Regex.Match(name, @"^hal(?!common)[0-9a-z]*-(\d+)\.(\d+)\.(\d+)\.(\d+)\.halpkg$");
            if (m.Success)
            {
                lock (_lock) _version = Enumerable.Range(1, 4).Select(i => int.Parse(m.Groups[i].Value)).ToArray();
            }
            return $"installed {name}\n";
        }

        #endregion
    }
}
