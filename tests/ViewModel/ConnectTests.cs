/*
 * Runs the HalSshStub program as a dotnet child process on free loopback ports and drives the
 * designer's shared Configuration_VM and Framework_VM through discovery, connect and disconnect,
 * and through a failed and a dropped connection. The constructor registers for the prompt and
 * property messengers' payloads, which collect in _sent, then starts the process and creates a new
 * HAL3 configuration. The ports go into the static FileTransfer.Port and RemoteAdapter.Port, so
 * the connect code uses the process's ports. Dispose unregisters, lets the base class close the
 * configuration and delete the folder, then ends the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elsalix.ElsalixFrame.Network;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The designer's configuration connected to a HAL and disconnected through its view models,
    /// against the HAL stand-in of stubs/HalSshStub on free ports of 127.0.0.1.
    /// </summary>
    public class ConnectTests : ConfigurationFolderTest, IDisposable
    {
        /// <summary>
        /// The shared main view model whose messengers, connection flag and busy operation the
        /// tests watch.
        /// </summary>
        private readonly Framework_VM _main = VMLocator.MainStatic;
        /// <summary>
        /// Tests read this with Single(), so each expects exactly one message to have been sent.
        /// </summary>
        private readonly List<MessagingPayload> _sent = new List<MessagingPayload>();
        private Process _standIn;
        private int _discoveryPort;

        public ConnectTests()
        {
            // Both registrations are keyed by this instance so Dispose can remove them. A failed
            // connect arrives under HostConnectFailed, and an opened HAL property window under
            // Device Window.
            _main.PromptWinMessenger.Register<MessagingPayload>(this, "HostConnectFailed", _sent.Add, true);
            _main.PropertyWinMessenger.Register<MessagingPayload>(this, "Device Window", _sent.Add, true);
            StartHal();
            _configuration.New(_file, DEVICE_MODEL.HAL3);
        }

        /// <summary>
        /// Because the class lists IDisposable again, this method is what the interface calls, and
        /// it hides the base Dispose, which it still runs.
        /// </summary>
        public new void Dispose()
        {
            _main.PromptWinMessenger.Unregister(this);
            _main.PropertyWinMessenger.Unregister(this);
            base.Dispose();
            // The drop test has already killed the process, and Kill on an exited process throws,
            // hence the check.
            if (!_standIn.HasExited)
            {
                _standIn.Kill();
            }
            _standIn.WaitForExit();
        }

        /// <summary>
        /// Port 0 lets the system choose a free port. The listener is stopped so that the child
        /// process or the adapter can bind it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The stand-in as HostTests starts it, serving a folder of the test's own.
        /// </summary>
        private void StartHal()
        {
            // Walks up from the test binaries' folder until the one holding Elsalix.sln.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Elsalix.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Takes the first HalSshStub.dll found anywhere under the program's bin folder.
            string stub = Directory.GetFiles(Path.Combine(repo, "stubs", "HalSshStub", "bin"), "HalSshStub.dll", SearchOption.AllDirectories).First();
            // Creates hal/config in the test's folder and serves its parent, the hal folder.
            string hal = Directory.CreateDirectory(Path.Combine(_folder, "hal", "config")).Parent.FullName;
            FileTransfer.Port = FreePort();
            RemoteAdapter.Port = FreePort();
            _discoveryPort = FreePort();
            // The envelope port is the one RemoteAdapter connects to. Rack is the name discovery
            // reports and the first test checks.
            _standIn = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" \"{1}\" --port {2} --discovery {3} --envelopes {4} --name Rack",
                stub, hal, FileTransfer.Port, _discoveryPort, RemoteAdapter.Port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Reading the first two lines blocks until the process has started and is listening,
            // so no test connects too early.
            Assert.StartsWith("hal", _standIn.StandardOutput.ReadLine());
            Assert.Contains("listening", _standIn.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Polls up to 200 times at 50 ms, about 10 seconds, then asserts once more so the failure
        /// names what was awaited.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition(), "timed out waiting until " + what);
        }

        /// <summary>
        /// The HAL found as the main window's connect item finds it.
        /// </summary>
        private Host FindHal()
        {
            // Discovery replies arrive asynchronously in HostList, so the wait is for exactly one
            // host.
            _configuration.FindHosts(IPAddress.Loopback, 0, new IPEndPoint(IPAddress.Loopback, _discoveryPort));
            WaitFor(() => _configuration.HostList.Count == 1, "the HAL is found");
            return _configuration.HostList[0];
        }

        [Fact]
        public void TheConfigurationIsConnectedToAFoundHalAndDisconnected()
        {
            List<string> seen = new List<string>();
            // Both handlers write into one list, so the sequences checked after connect and
            // disconnect also fix the order of the load status and busy operation changes.
            _configuration.PropertyChanged += (s, e) => { if (e.PropertyName == "LoadStatus") seen.Add(_configuration.LoadType + " " + _configuration.LoadStatus); };
            _main.PropertyChanged += (s, e) => { if (e.PropertyName == "BusyOperation") seen.Add(_main.BusyOperation.ToString()); };
            Host host = FindHal();
            Assert.Equal("Rack", host.Name);
            Assert.Equal("127.0.0.1", host.PreferredAddress);

            Assert.True(_configuration.Connect(host));
            Assert.True(_main.IsHostConnected);
            Assert.Equal("127.0.0.1", _main.WebControlsPreferredHostAddress);
            Assert.Same(host, _configuration.ConfigManager.Host);
            Assert.Equal(new[] { "Connect", "DEVICE_ADDED LOADING", "DEVICE_ADDED OPERATION_COMPLETE", "DEVICE_ADDED NOT_LOADING", "None" }, seen);

            // The HAL's date and time window (opened by the main window's item while connected)
            // reads the stand-in's clock; its Network Settings button opens the HAL's network settings.
            // The stand-in's zone (UTC) is not among Mono's zones here, and an unknown zone's label
            // is a WPF resource: the HAL is set to one that Mono knows.
            WaitFor(() => host.Clock.HostTimeZone != null, "the time zone is read");
            // Picks a zone with zero UTC offset among those the host's clock offers.
            host.Clock.HostTimeZone = host.Clock.HostTimeZones.First(z => z.UtcOffset == TimeSpan.Zero);
            AdjustHALDateTimeProperty_VM dateTime = new AdjustHALDateTimeProperty_VM(host.Clock);
            // The window starts from the clock just read, so it should be within five seconds of
            // now.
            Assert.InRange((dateTime.ManualDateTime - DateTime.UtcNow).TotalSeconds, -5, 5);
            dateTime.ShowNetworkSettings.Execute(null);
            Assert.IsType<HALProperty_VM>(_sent.Single().DataContext);

            // Cleared so only the disconnect's changes are compared.
            seen.Clear();
            _configuration.Disconnect();
            Assert.False(_main.IsHostConnected);
            Assert.Equal("", _main.WebControlsPreferredHostAddress);
            Assert.Null(_configuration.ConfigManager.Host);
            Assert.Equal(new[] { "Disconnect", "DISCONNECT LOADING", "DISCONNECT OPERATION_COMPLETE", "DISCONNECT NOT_LOADING", "None" }, seen);
        }

        [Fact]
        public void TheHalsPropertiesButtonOpensTheConnectedHalsNetworkSettings()
        {
            // Unconnected, the HAL's properties button sends no message.
            _configuration.HardwareWorkspaceVM.ShowModelProperties.Execute(_configuration.HardwareWorkspaceVM.HostDeviceVM);
            Assert.Empty(_sent);

            Assert.True(_configuration.Connect(FindHal()));
            _configuration.HardwareWorkspaceVM.ShowModelProperties.Execute(_configuration.HardwareWorkspaceVM.HostDeviceVM);
            Assert.IsType<HALProperty_VM>(_sent.Single().DataContext);
        }

        [Fact]
        public void AHalThatDoesNotAnswerIsReportedAndOneThatDropsTheConnectionLeavesTheDesignerOffline()
        {
            Host host = FindHal();
            // The working envelope port is kept. With nothing listening on the fresh port, the
            // connect fails, and the message carries the host as DataContext and the
            // SocketException as Parameter.
            int port = RemoteAdapter.Port;
            RemoteAdapter.Port = FreePort();
            Assert.False(_configuration.Connect(host));
            Assert.Same(host, _sent.Single().DataContext);
            Assert.IsAssignableFrom<SocketException>(_sent.Single().Parameter);
            Assert.False(_main.IsHostConnected);
            Assert.Null(_configuration.ConfigManager.Host);

            RemoteAdapter.Port = port;
            Assert.True(_configuration.Connect(host));
            // Killing the process drops the connection. The designer notices this on its own time,
            // hence the wait.
            _standIn.Kill();
            WaitFor(() => !_main.IsHostConnected, "the dropped connection is seen");
            Assert.Equal("", _main.WebControlsPreferredHostAddress);
            Assert.Null(_configuration.ConfigManager.Host);
        }
    }
}
