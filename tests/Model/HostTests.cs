/*
 * Runs the Model's network-facing classes (HostList, Host, HostClock, ConfigManager) against a
 * separate HAL stub process started with dotnet on loopback ports. StartHal must run first in each
 * test: it points the static FileTransfer.Port and RemoteAdapter.Port at fresh free ports and
 * waits until the process reports it is listening. NewConfiguration writes a new database file and
 * copies it into the stub's served folder, and FindHal sends discovery to the stub's discovery
 * port and waits for the single host. Reconnect opens a second configuration to read back what the
 * HAL now holds, and QueryHal reads or alters the HAL's copy directly. Every HostList and
 * ConfigManager made is recorded so Dispose can close it before killing the process and deleting
 * the temporary tree.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elsalix.ElsalixFrame.Network;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// A HAL on the network, run through the Model (HostList, Host, HostClock, ConfigManager)
    /// against the HAL stand-in of stubs/HalSshStub on free ports of 127.0.0.1.
    /// </summary>
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Passed to the stub as the password for both users it accepts, root and elsalix.
        /// </summary>
        private const string Password = "PASSWORD_PLACEHOLDER";

        /// <summary>
        /// A unique folder per test class instance; it holds every file a test writes and is
        /// deleted whole in Dispose.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The served HAL folder, _root/hal; its config subfolder holds the configuration copy that
        /// the stub serves and QueryHal opens.
        /// </summary>
        private readonly string _hal;
        /// <summary>
        /// Every HostList made by FindHal, so Dispose can close it.
        /// </summary>
        private readonly List<HostList> _hostLists = new List<HostList>();
        /// <summary>
        /// Every configuration opened, including those from Reconnect and downloads;
        /// NewConfiguration and Reconnect also use its count to give each file a distinct name.
        /// </summary>
        private readonly List<ConfigManager> _configs = new List<ConfigManager>();
        /// <summary>
        /// Stays null until StartHal runs, so Dispose kills only a process that was started.
        /// </summary>
        private Process _standIn;
        private int _discoveryPort;

        public HostTests()
        {
            // CreateDirectory makes hal and hal/config in one call and returns config; Parent then
            // gives the hal folder that is passed to the stub.
            _hal = Directory.CreateDirectory(Path.Combine(_root, "hal", "config")).Parent.FullName;
        }

        public void Dispose()
        {
            // Host lists and configurations are closed before the process is killed and the folder
            // is deleted.
            _hostLists.ForEach(l => l.Close());
            _configs.ForEach(c => { c.Disconnect(); c.Close(); });
            if (_standIn != null)
            {
                _standIn.Kill();
                _standIn.WaitForExit();
            }
            // Pooled SQLite connections can keep the database files open, and the recursive delete
            // below would fail on them.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_root, true);
        }

        #region The stand-in and the designer's side

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; stopping the listener frees it again for
            // the stub, although another process could take it in between.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the stand-in serving the HAL folder; the Model's ports are pointed at it.
        /// </summary>
        private void StartHal(string version = "4.1.0.0")
        {
            // Walks up from the test's output folder until it finds the folder that holds
            // Elsalix.sln, then searches the stub's bin tree in any build subfolder; First throws
            // if no HalSshStub.dll has been built.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Elsalix.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            string stub = Directory.GetFiles(Path.Combine(repo, "stubs", "HalSshStub", "bin"), "HalSshStub.dll",
                SearchOption.AllDirectories).First();
            // These static ports are used by every later connection in this process, so the
            // offline test can send the Model to a dead port by reassigning RemoteAdapter.Port.
            FileTransfer.Port = FreePort();
            RemoteAdapter.Port = FreePort();
            _discoveryPort = FreePort();
            // The arguments give the stub its file port, two users sharing the password, the
            // discovery port, the envelope port that RemoteAdapter uses, and the identity it
            // announces: MAC, model 303, the name Rack and the version, all of which the first
            // test reads back.
            _standIn = Process.Start(new ProcessStartInfo("dotnet", string.Format(
                "\"{0}\" \"{1}\" --port {2} --user root --password {3} --user elsalix --password {3} " +
                "--discovery {4} --envelopes {5} --mac 00:50:c2:12:34:56 --model 303 --name Rack --version {6}",
                stub, _hal, FileTransfer.Port, Password, _discoveryPort, RemoteAdapter.Port, version))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the process prints its two startup lines, one starting with "hal" and
            // one containing "listening"; a null means the process ended first. Returning only
            // after both lines means the tests never reach ports that are not yet open.
            string hal = _standIn.StandardOutput.ReadLine();
            string ssh = _standIn.StandardOutput.ReadLine();
            Assert.True(hal != null && hal.StartsWith("hal") && ssh != null && ssh.Contains("listening"),
                "the HAL stand-in did not start: " + hal + " " + ssh);
        }

        /// <summary>
        /// A new configuration, which the stand-in also holds as its copy.
        /// </summary>
        private ConfigManager NewConfiguration()
        {
            // With no configurations yet the file is configuration0.hal, and the next call in the
            // same test writes configuration1.hal.
            string file = Path.Combine(_root, "configuration" + _configs.Count + ".hal");
            // The file is created and closed so File.Copy reads it complete; Open then loads it
            // again as the configuration the test uses.
            ConfigManager.New(file, DeviceModel.HAL3).Close();
            // Overwrites the stub's copy so the HAL starts out holding exactly this configuration.
            File.Copy(file, Path.Combine(_hal, "config", "config.hal"), true);
            ConfigManager configMgr = ConfigManager.Open(file);
            _configs.Add(configMgr);
            return configMgr;
        }

        /// <summary>
        /// A designer's HostList for the configuration, once it has found the HAL.
        /// </summary>
        private Host FindHal(ConfigManager configMgr)
        {
            // The HostList listens on loopback and sends its discovery request to the stub's
            // discovery port.
            HostList hostList = new HostList(configMgr, IPAddress.Loopback, 0, new IPEndPoint(IPAddress.Loopback, _discoveryPort));
            _hostLists.Add(hostList);
            hostList.Discover();
            // Discovery answers arrive asynchronously, so the list is polled until it holds the
            // one host that is returned.
            WaitFor(() => hostList.Count == 1, "the HAL is found");
            return hostList[0];
        }

        /// <summary>
        /// The HAL as a designer that connects to it afresh sees it.
        /// </summary>
        private Host Reconnect()
        {
            // A new configuration named other plus the count, never copied to the HAL, so its Host
            // shows only what the HAL reports and nothing from the test's first Host object.
            ConfigManager configMgr = ConfigManager.New(Path.Combine(_root, "other" + _configs.Count + ".hal"), DeviceModel.HAL3);
            _configs.Add(configMgr);
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            return host;
        }

        private static void WaitFor(Func<bool> condition, string what)
        {
            // Polls every 50 ms at most 200 times, about ten seconds, and stops as soon as the
            // condition holds; the last check asserts, so a timeout fails with the given
            // description.
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition(), "timed out waiting until " + what);
        }

        private object QueryHal(string sql)
        {
            // Pooling=False releases the file when the connection is disposed; the statement runs
            // on the HAL's copy without the Model, and UPDATE or DROP statements return null from
            // ExecuteScalar.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(_hal, "config", "config.hal") + ";Pooling=False"))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        #endregion

        [Fact]
        public void AHalIsFoundAndTakesLocateAndANewDisplayName()
        {
            StartHal();
            Host host = FindHal(NewConfiguration());

            // Name, MAC, model and version are the values StartHal passed to the stub.
            Assert.Equal("Rack", host.Name);
            Assert.Equal("00:50:c2:12:34:56", host.MAC);
            Assert.Equal((int)DeviceModel.HAL3, host.Model);
            Assert.Equal("4.1.0.0", host.Version.ToString());
            Assert.Equal("127.0.0.1", host.GetTargetIPAddress());
            // The stub reports one address, and its source is link-local.
            Assert.Equal(NetAddress_Source.LinkLocal, host.NetIPAddressList.Single().Source);

            // Locate and Name are checked with WaitFor and not asserted at once, because the
            // getters show the value only once it has come back.
            host.Locate = true;
            WaitFor(() => host.Locate, "the HAL locates");
            host.Locate = false;
            WaitFor(() => !host.Locate, "the HAL stops locating");
            host.Name = "Stage left";
            WaitFor(() => host.Name == "Stage left", "the HAL takes its new name");
            // An empty display name is refused with ElsalixException.
            Assert.Throws<ElsalixException>(() => host.Name = "");
        }

        [Fact]
        public void TheHalsNetworkSettingsAreChangedThroughHost()
        {
            StartHal();
            ConfigManager configMgr = NewConfiguration();
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            // Waiting until the status reads Disabled confirms the HAL's settings have arrived
            // before anything is changed.
            WaitFor(() => host.DHCPStatus == DHCPStatus.Disabled, "the DHCP status is read");

            // Each change is sent without waiting; the HAL answers it with the settings it now
            // holds. A read that waits (GetTime) comes back after those answers.
            Action<Action> change = a => { a(); host.Clock.GetTime(); };
            change(() => host.Hostname.Name = "hal-7");
            change(() => host.DHCPEnabled = true);
            change(() => host.RenewDHCPLease());
            // Once DHCP is enabled and the lease renewed, the stub reports the lease as Bound.
            Assert.Equal(DHCPStatus.Bound, host.DHCPStatus);
            change(() => host.AddIPAddress("192.168.1.20", "255.255.255.0"));
            // "16" is accepted as a prefix length in place of a dotted mask; the readback shows it
            // as /16.
            change(() => host.AddIPAddress("192.168.2.20", "16"));
            change(() => host.DeleteIPAddress(host.NetIPAddressList.First(a => a.Address == "192.168.1.20")));
            change(() => host.AddGateway("192.168.2.1"));
            change(() => host.AddGateway("192.168.2.2"));
            change(() => host.MoveGatewayPriorityUp(1));
            change(() => host.AddDNS("8.8.8.8"));
            change(() => host.AddDNS("1.1.1.1"));
            change(() => host.AddDNS("9.9.9.9"));
            change(() => host.DeleteDNS(host.NetDNSList[1]));
            change(() => host.MoveDNSPriorityDown(0));
            Assert.Equal("hal-7", host.Hostname.Name);

            Host seen = Reconnect();
            // The new connection reads its settings asynchronously, so the test waits for two of
            // them before asserting the rest.
            WaitFor(() => seen.Hostname.Name == "hal-7" && seen.DHCPStatus == DHCPStatus.Bound, "the settings are read back");
            Assert.True(seen.DHCPEnabled);
            Assert.Equal("local", seen.SearchDomain);
            // The stub's link-local and DHCP addresses, followed by the one static address still
            // left.
            Assert.Equal(new[] { "127.0.0.1/16 LinkLocal", "127.0.0.1/8 DHCP", "192.168.2.20/16 Static" },
                seen.NetIPAddressList.Select(a => a.Address + "/" + a.SubnetCIDR + " " + a.Source));
            Assert.Equal(new[] { "192.168.2.2", "192.168.2.1" }, seen.NetGatewayList.Select(a => a.Address));
            Assert.Equal(new[] { "9.9.9.9", "8.8.8.8" }, seen.NetDNSList.Select(a => a.Address));

            // Switched off through the first host, DHCP is then checked through another fresh
            // connection, whose list must hold no DHCP-sourced address.
            host.DHCPEnabled = false;
            Host again = Reconnect();
            WaitFor(() => again.DHCPStatus == DHCPStatus.Disabled, "DHCP is off again");
            Assert.DoesNotContain(again.NetIPAddressList, a => a.Source == NetAddress_Source.DHCP);
        }

        [Fact]
        public void TheNetworkSettingsPanelChangesTheHalsAddresses()
        {
            StartHal();
            ConfigManager configMgr = NewConfiguration();
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            WaitFor(() => host.DHCPStatus == DHCPStatus.Disabled, "the DHCP status is read");
            // The panel wraps the same Host, so each of its commands reaches the HAL through the
            // Host calls the previous test uses.
            HALProperty_VM panel = new HALProperty_VM(host);

            Action<Action> change = a => { a(); host.Clock.GetTime(); };
            change(() => panel.AddStaticIP.Execute(new StaticIPAndSubnetMask { StaticIP = "192.168.5.20", SubnetMask = "255.255.255.0" }));
            change(() => panel.SetDefaultGateway.Execute("192.168.5.1"));
            change(() => panel.SetDefaultGateway.Execute("192.168.5.254"));
            change(() => panel.SetPreferredDNSAddress.Execute("8.8.8.8"));
            change(() => panel.SetAlternateDNSAddress.Execute("9.9.9.9"));
            change(() => panel.SetAlternateDNSAddress.Execute("1.1.1.1"));
            Assert.Contains(panel.StaticIPAndSubnetMasks, a => a.IsMatch("192.168.5.20", "255.255.255.0"));
            // With a static address in place, the panel allows DHCP to be turned off.
            Assert.True(panel.IsOKToDisableDHCP());
            Assert.Equal("192.168.5.254", panel.DefaultGateway);

            Host seen = Reconnect();
            // Three DNS entries mean every change has been read back.
            WaitFor(() => seen.NetDNSList.Count == 3, "the settings are read back");
            Assert.Equal(new[] { "192.168.5.254", "192.168.5.1" }, seen.NetGatewayList.Select(a => a.Address));
            Assert.Equal(new[] { "8.8.8.8", "1.1.1.1", "9.9.9.9" }, seen.NetDNSList.Select(a => a.Address));
            Assert.Contains(seen.NetIPAddressList, a => a.Address == "192.168.5.20" && a.SubnetCIDR == 24);
        }

        [Fact]
        public void TheHalsClockIsReadSetAndSynchronised()
        {
            StartHal();
            ConfigManager configMgr = NewConfiguration();
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            HostClock clock = host.Clock;
            // The time zone is read asynchronously after the connection; the stub reports UTC.
            WaitFor(() => clock.HostTimeZone != null, "the time zone is read");
            Assert.Equal("UTC", clock.HostTimeZone.Name);
            // The stub's clock follows real UTC, so five seconds either way is allowed.
            Assert.InRange((clock.GetTime() - DateTime.UtcNow).TotalSeconds, -5, 5);

            DateTime set = new DateTime(2031, 5, 6, 7, 8, 9);
            clock.SetTime(set);
            // Time passes after the set, so the reading may be up to five seconds later but never
            // earlier.
            Assert.InRange((clock.GetTime() - set).TotalSeconds, 0, 5);
            // The first zone in the list with a +2 hour offset; its name is compared again after
            // reconnecting.
            HostTimeZone zone = clock.HostTimeZones.First(z => z.UtcOffset == TimeSpan.FromHours(2));
            clock.HostTimeZone = zone;
            // These settings are not awaited here; the reconnected clock below shows that they
            // reached the HAL.
            clock.NTPServer = "ntp.example.org";
            clock.ClockSyncMode = SyncType.NTP;

            // After the update the status is Synchronized, and the clock is back near real UTC,
            // away from the set time.
            clock.DoNTPUpdate();
            Assert.Equal(Elsalix.common.messages.hostcontrol.TimeStatus.State.Synchronized, clock.ClockStatus);
            Assert.InRange((clock.GetTime() - DateTime.UtcNow).TotalSeconds, -5, 5);
            HostClock seen = Reconnect().Clock;
            WaitFor(() => seen.NTPServer == "ntp.example.org", "the clock settings are read back");
            Assert.Equal(zone.Name, seen.HostTimeZone.Name);
            Assert.Equal(SyncType.NTP, seen.ClockSyncMode);
            WaitFor(() => seen.ClockStatus == Elsalix.common.messages.hostcontrol.TimeStatus.State.Synchronized, "the clock is synchronised");
        }

        [Fact]
        public void AHalsZoneThisMachineDoesNotKnowIsListedAsUnspecified()
        {
            StartHal();
            ConfigManager configMgr = NewConfiguration();
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            // The zone arrives asynchronously after connecting; the assertions that follow need
            // it.
            WaitFor(() => host.Clock.HostTimeZone != null, "the time zone is read");

            // The stand-in's UTC is no zone id of Mono's here; the date and time window finds it
            // in the list and shows it first.
            Assert.True(host.Clock.HostTimeZone.Unspecified);
            Assert.Contains(host.Clock.HostTimeZone, host.Clock.HostTimeZones);
        }

        [Fact]
        public void AConnectedConfigurationKeepsTheHalsCopyInStep()
        {
            StartHal();
            ConfigManager configMgr = NewConfiguration();
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            // The configuration's first control in dictionary order; the later queries use its id.
            Control control = configMgr.Controls.Values.First();

            // On a connected configuration the rename is written to the HAL's copy at once, as the
            // query that follows shows.
            control.Name = "Paging";
            Assert.Equal("Paging", QueryHal("SELECT Name FROM Control WHERE ControlID = " + control.ControlID));
            // Adding a DR4 on port 2 adds the device and all its controls to the HAL's copy as
            // well; the query compares the control count with the Model's.
            Device remote = configMgr.ConfiguredHost.Ports[2].AddDevice((uint)DeviceModel.DR4, configMgr);
            // SQLite gives integers back as long, hence the casts on the expected values.
            Assert.Equal((long)DeviceModel.DR4, QueryHal("SELECT t.Model FROM Device d JOIN DeviceType t " +
                "ON d.DeviceTypeID = t.DeviceTypeID WHERE d.DeviceID = " + remote.DeviceID));
            Assert.Equal((long)remote.Controls.Count, QueryHal("SELECT COUNT(*) FROM Control c JOIN DeviceControl d " +
                "ON c.DeviceControlID = d.DeviceControlID WHERE d.DeviceID = " + remote.DeviceID));
            // The notes go to the HAL; read back through a new connection they end in an added
            // newline.
            host.Notes = "first line\nsecond line";

            string downloaded = Path.Combine(_root, "downloaded.hal");
            // GetConfig downloads the HAL's copy to a local file, which opens as a configuration
            // holding the rename.
            host.GetConfig(downloaded);
            ConfigManager copy = ConfigManager.Open(downloaded);
            _configs.Add(copy);
            Assert.Equal("Paging", copy.Controls[control.ControlID].Name);
            Assert.Equal("first line\nsecond line\n", Reconnect().Notes);

            // The HAL refuses what it can't apply; the Model keeps the name it had.
            QueryHal("DROP TABLE Control");
            control.Name = "Refused";
            Assert.Equal("Paging", control.Name);
        }

        [Fact]
        public void UpdateRunsItsStepsAndRebootReachesTheHal()
        {
            StartHal("0.9.0.0");
            ConfigManager configMgr = NewConfiguration();
            QueryHal("UPDATE Configuration SET Major = 0, Minor = 5");
            Host host = FindHal(configMgr);
            configMgr.Connect(host);
            WaitFor(() => host.Clock.HostTimeZone != null, "the time zone is read");
            // A -5 hour zone, so that the localtime file Update writes can be checked below.
            host.Clock.HostTimeZone = host.Clock.HostTimeZones.First(z => z.UtcOffset == TimeSpan.FromHours(-5));

            // Package names are built from the application version and written where Update reads
            // them; finally removes them even if Update throws.
            string version = configMgr.ApplicationVersion.ToString();
            string[] packages = { "halcommon-" + version + ".halpkg", "hal3-" + version + ".halpkg" };
            foreach (string package in packages)
            {
                File.WriteAllText(Path.Combine(configMgr.applicationPath, package), "firmware " + package);
            }
            List<double> progress = new List<double>();
            // Records every UpdateProgress value; it must start 1 to 5, pass 100 and end at 0.
            host.PropertyChanged += (s, e) => { if (e.PropertyName == "UpdateProgress") progress.Add(host.UpdateProgress); };
            try
            {
                Assert.Equal(DeviceReturn.OK, host.Update());
            }
            finally
            {
                foreach (string package in packages)
                {
                    File.Delete(Path.Combine(configMgr.applicationPath, package));
                }
            }

            // Update writes to the HAL's shadow folder; Pooling=False releases the file when the
            // connection is disposed.
            using (SQLiteConnection shadow = new SQLiteConnection("Data Source=" + Path.Combine(_hal, "shadow", "config.hal") + ";Pooling=False"))
            {
                shadow.Open();
                Assert.Equal(1L, new SQLiteCommand("SELECT Major FROM Configuration", shadow).ExecuteScalar());
            }
            byte[] localtime = File.ReadAllBytes(Path.Combine(_hal, "shadow", "localtime"));
            // A localtime file in the tz database format begins with the magic TZif.
            Assert.Equal("TZif", System.Text.Encoding.ASCII.GetString(localtime, 0, 4));
            // Bytes 44 to 47 are read big-endian as a signed 32-bit offset in seconds; for the -5
            // hour zone that is -18000, which arrives as bytes FF FF B9 B0.
            Assert.Equal(-5 * 3600, (localtime[44] << 24) | (localtime[45] << 16) | (localtime[46] << 8) | localtime[47]);
            foreach (string package in packages)
            {
                Assert.Equal("firmware " + package, File.ReadAllText(Path.Combine(_hal, "firmware", package)));
            }
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, 5.0 }, progress.Take(5));
            Assert.Contains(100.0, progress);
            Assert.Equal(0.0, progress.Last());

            List<ConnectionStatusID> status = new List<ConnectionStatusID>();
            // Subscribed only after Update, so only the statuses from the reboot are recorded:
            // Rebooting, then NotInUse.
            host.PropertyChanged += (s, e) => { if (e.PropertyName == "ConnectionStatus") status.Add(host.ConnectionStatus); };
            host.Reboot();
            // configMgr.Host turning null shows that the connection has been dropped.
            WaitFor(() => configMgr.Host == null, "the HAL drops the connection");
            Assert.Equal(new[] { ConnectionStatusID.Rebooting, ConnectionStatusID.NotInUse }, status.ToArray());
            // After the reboot the HAL announces the application version that the installed
            // packages were named for.
            WaitFor(() => host.Version.ToString() == version, "the HAL announces its new version");
        }

        [Fact]
        public void AHalThatDoesNotAnswerLeavesTheConfigurationOffline()
        {
            StartHal();
            ConfigManager configMgr = NewConfiguration();
            Host host = FindHal(configMgr);
            // The host has already been found; a fresh port with no listener makes the connection,
            // the download and the update fail.
            RemoteAdapter.Port = FreePort();

            Assert.Throws<SocketException>(() => configMgr.Connect(host));
            // The failed connection leaves the configuration without a host.
            Assert.Null(configMgr.Host);
            Assert.Throws<SocketException>(() => host.GetConfig(Path.Combine(_root, "none.hal")));
            ElsalixException update = Assert.Throws<ElsalixException>(() => host.Update());
            // Update does not pass on the SocketException; it reports the failure as
            // FirmwareUpdateFailure.
            Assert.Equal(ElsalixException.Cause.FirmwareUpdateFailure, update.Reason);

            Control control = configMgr.Controls.Values.First();
            // Offline, the rename is kept in the Model, unlike the refused write in the connected
            // test.
            control.Name = "Offline";
            Assert.Equal("Offline", control.Name);
        }
    }
}
