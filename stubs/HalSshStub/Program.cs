// Stand-in for a HAL (audio processor), used by getHalLogs, the Model and their tests. Its SSH
// service serves a local folder to SCP clients ("scp -f PATH" and "scp -t PATH", remote /x/y is
// FOLDER/x/y) and runs the HAL's "reboot" and "halupdate PATH"; it is not a real SSH server: no
// shell, fixed users. With --discovery and --envelopes it is also the HAL on the network (Hal.cs).
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.DevTunnels.Ssh;
using Microsoft.DevTunnels.Ssh.Algorithms;
using Microsoft.DevTunnels.Ssh.Events;
using Microsoft.DevTunnels.Ssh.Messages;
using Microsoft.DevTunnels.Ssh.Tcp;
using SshBuffer = Microsoft.DevTunnels.Ssh.Buffer;

namespace HalSshStub
{
    internal static class Program
    {
        private static string root;
        private static Hal hal;

        private static int Main(string[] args)
        {
            string folder = null, user = "root", mac = "00:50:c2:00:00:01", name = "HAL", version = "4.1.0.0";
            var users = new System.Collections.Generic.Dictionary<string, string>();
            int port = 22, discoveryPort = -1, envelopePort = -1, model = 303;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
                else if (a == "--user" && i + 1 < args.Length) user = args[++i];
                else if (a == "--password" && i + 1 < args.Length) users[user] = args[++i];
                else if (a == "--discovery" && i + 1 < args.Length && int.TryParse(args[i + 1], out discoveryPort)) i++;
                else if (a == "--envelopes" && i + 1 < args.Length && int.TryParse(args[i + 1], out envelopePort)) i++;
                else if (a == "--model" && i + 1 < args.Length && int.TryParse(args[i + 1], out model)) i++;
                else if (a == "--mac" && i + 1 < args.Length) mac = args[++i];
                else if (a == "--name" && i + 1 < args.Length) name = args[++i];
                else if (a == "--version" && i + 1 < args.Length) version = args[++i];
                else if (!a.StartsWith("--") && folder == null) folder = a;
                else return Usage();
            }
            if (folder == null || !Directory.Exists(folder)) return Usage();
            if (users.Count == 0) users[user] = "<password>";
            root = Path.GetFullPath(folder);
            if (discoveryPort >= 0 || envelopePort >= 0)
            {
                hal = new Hal(root, IPAddress.Loopback, mac, model,
                    Array.ConvertAll(version.Split('.'), int.Parse), name);
                hal.Start(Math.Max(discoveryPort, 0), Math.Max(envelopePort, 0));
            }

            // Algorithms that SSH.NET 2023.0.0 on Mono (net48) also offers.
            var config = new SshSessionConfiguration();
            config.KeyExchangeAlgorithms.Clear();
            config.KeyExchangeAlgorithms.Add(SshAlgorithms.KeyExchange.DHGroup14Sha256);
            config.PublicKeyAlgorithms.Clear();
            config.PublicKeyAlgorithms.Add(SshAlgorithms.PublicKey.RsaWithSha256);
            config.EncryptionAlgorithms.Clear();
            config.EncryptionAlgorithms.Add(SshAlgorithms.Encryption.Aes256Ctr);
            config.HmacAlgorithms.Clear();
            config.HmacAlgorithms.Add(SshAlgorithms.Hmac.HmacSha256);
            config.AuthenticationMethods.Clear();
            config.AuthenticationMethods.Add(AuthenticationMethods.Password);

            var trace = new TraceSource("HalSshStub", SourceLevels.Off);
            if (Environment.GetEnvironmentVariable("HALSSHSTUB_TRACE") == "1")
            {
                trace.Switch.Level = SourceLevels.All;
                trace.Listeners.Add(new ConsoleTraceListener(useErrorStream: true));
            }

            var server = new SshServer(config, trace);
            server.Credentials = new SshServerCredentials(new Rsa.KeyPair(2048));
            server.TcpListenerFactory = new AnnouncingListenerFactory();
            server.SessionAuthenticating += (s, e) =>
            {
                if (e.AuthenticationType == SshAuthenticationType.ClientPassword &&
                    users.TryGetValue(e.Username ?? "", out string expected) && e.Password == expected)
                {
                    e.AuthenticationTask = Task.FromResult(new ClaimsPrincipal(new ClaimsIdentity("password")));
                }
            };
            server.ChannelRequest += OnChannelRequest;

            try
            {
                server.AcceptSessionsAsync(port, IPAddress.Loopback).GetAwaiter().GetResult();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {ex.Message}");
                return 1;
            }
            return 0;
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: HalSshStub <FOLDER> [--port N] [--user U --password P]... " +
                "[--discovery N --envelopes N [--mac M] [--model N] [--name S] [--version A.B.C.D]]");
            return 2;
        }

        private static void OnChannelRequest(object sender, SshRequestEventArgs<ChannelRequestMessage> e)
        {
            if (e.RequestType != ChannelRequestTypes.Command) return; // refused: no shell, no pty
            var channel = (SshChannel)sender;
            string command = e.Request.ConvertTo<CommandRequestMessage>().Command ?? "";
            var input = new SshStream(channel); // subscribe to the data before replying
            e.IsAuthorized = true;
            e.ResponseContinuation = _ =>
            {
                Task.Run(() => RunCommandAsync(channel, input, command));
                return Task.CompletedTask;
            };
        }

        private static async Task RunCommandAsync(SshChannel channel, Stream input, string command)
        {
            uint status;
            try
            {
                var m = Regex.Match(command, @"^scp\s+((?:-[A-Za-z]+\s+)+)(.+)$");
                // Only the letters f, t, p and d count here, so -r changes nothing and a folder is
                // refused as not a regular file, whereas OpenSSH's scp -f -r sends the folder and
                // all it holds.
                if (m.Success && m.Groups[1].Value.Contains("f"))
                {
                    status = await SendFileAsync(channel, input, Unquote(m.Groups[2].Value.Trim()),
                        m.Groups[1].Value.Contains("p"));
                }
                else if (m.Success && m.Groups[1].Value.Contains("t"))
                {
                    status = await ReceiveFilesAsync(channel, input, Unquote(m.Groups[2].Value.Trim()),
                        m.Groups[1].Value.Contains("d"));
                }
                else if (hal != null && command == "reboot")
                {
                    hal.Reboot();
                    status = 0;
                }
                else if (hal != null && command.StartsWith("halupdate "))
                {
                    try
                    {
                        await SendTextAsync(channel, hal.Install(Unquote(command.Substring(10).Trim())));
                        status = 0;
                    }
                    catch (Exception ex)
                    {
                        await new StderrSender(channel.Session).SendAsync(channel, ex.Message + "\n");
                        status = 1;
                    }
                }
                else
                {
                    await new StderrSender(channel.Session).SendAsync(channel, $"sh: {command}: command not found\n");
                    status = 127;
                }
                await channel.SendAsync(SshBuffer.Empty, CancellationToken.None); // EOF
                await channel.CloseAsync(status);
            }
            catch (Exception ex) when (channel.IsClosed || ex is ObjectDisposedException)
            {
                // The client closed the channel first; nothing left to tell it.
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"'{command}' failed: {ex.Message}");
                channel.Dispose();
            }
        }

        // The SCP source protocol for one file; returns the exit status.
        private static async Task<uint> SendFileAsync(SshChannel channel, Stream input, string remote, bool times)
        {
            if (!await ReadAckAsync(input)) return 1;
            string local = Path.GetFullPath(Path.Combine(root, remote.TrimStart('/')));
            if (!local.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(local))
            {
                string why = Directory.Exists(local) ? "not a regular file" : "No such file or directory";
                await SendTextAsync(channel, $"\x01scp: {remote}: {why}\n");
                return 1;
            }
            if (times)
            {
                long mtime = new DateTimeOffset(File.GetLastWriteTimeUtc(local)).ToUnixTimeSeconds();
                long atime = new DateTimeOffset(File.GetLastAccessTimeUtc(local)).ToUnixTimeSeconds();
                await SendTextAsync(channel, $"T{mtime} 0 {atime} 0\n");
                if (!await ReadAckAsync(input)) return 1;
            }
            using (var file = File.OpenRead(local))
            {
                // The mode is always 0644 whatever the file's permissions, whereas OpenSSH's scp
                // sends each file's own permission bits.
                await SendTextAsync(channel, $"C0644 {file.Length} {Path.GetFileName(local)}\n");
                if (!await ReadAckAsync(input)) return 1;
                var chunk = new byte[32 * 1024];
                int n;
                while ((n = await file.ReadAsync(chunk, 0, chunk.Length)) > 0)
                {
                    await channel.SendAsync(SshBuffer.From(chunk, 0, n), CancellationToken.None);
                }
            }
            await channel.SendAsync(SshBuffer.From(new byte[1]), CancellationToken.None);
            return await ReadAckAsync(input) ? 0u : 1u;
        }

        // The SCP sink protocol: files ("C" lines) into the remote path, a folder when -d says so
        // or it is one; returns the exit status.
        private static async Task<uint> ReceiveFilesAsync(SshChannel channel, Stream input, string remote, bool isFolder)
        {
            string target = Path.GetFullPath(Path.Combine(root, remote.TrimStart('/')));
            if (!target.StartsWith(root + Path.DirectorySeparatorChar) && target != root)
            {
                await SendTextAsync(channel, $"\x01scp: {remote}: Permission denied\n");
                return 1;
            }
            await channel.SendAsync(SshBuffer.From(new byte[1]), CancellationToken.None);
            string line;
            while ((line = await ReadLineAsync(input)) != null)
            {
                var c = Regex.Match(line, @"^C[0-7]{4} (\d+) (.+)$");
                if (!c.Success)
                {
                    // T (times), D and E (folders) are acknowledged and not kept.
                    await channel.SendAsync(SshBuffer.From(new byte[1]), CancellationToken.None);
                    continue;
                }
                // With -d a target that does not exist yet is treated as a folder here, whereas
                // OpenSSH's scp -t -d fails unless the target is already a directory.
                string local = isFolder || Directory.Exists(target) ? Path.Combine(target, c.Groups[2].Value) : target;
                // Missing parent folders are created, so an upload into a folder that does not
                // exist succeeds here, whereas OpenSSH's scp -t reports an error for it.
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                long left = long.Parse(c.Groups[1].Value);
                await channel.SendAsync(SshBuffer.From(new byte[1]), CancellationToken.None);
                // The four mode digits of the C line are matched but never applied, so the file
                // gets whatever File.Create gives, whereas OpenSSH's scp -t creates it with the
                // mode sent.
                using (var file = File.Create(local))
                {
                    var chunk = new byte[32 * 1024];
                    while (left > 0)
                    {
                        int n = await input.ReadAsync(chunk, 0, (int)Math.Min(chunk.Length, left));
                        if (n <= 0) return 1;
                        await file.WriteAsync(chunk, 0, n);
                        left -= n;
                    }
                }
                if (!await ReadAckAsync(input)) return 1;
                await channel.SendAsync(SshBuffer.From(new byte[1]), CancellationToken.None);
            }
            return 0;
        }

        private static async Task<string> ReadLineAsync(Stream input)
        {
            var line = new StringBuilder();
            var b = new byte[1];
            while (await input.ReadAsync(b, 0, 1) == 1)
            {
                if (b[0] == '\n') return line.ToString();
                line.Append((char)b[0]);
            }
            return null;
        }

        // The client answers each step with one byte: 0 is OK, anything else (or EOF) is not.
        private static async Task<bool> ReadAckAsync(Stream input)
        {
            var b = new byte[1];
            return await input.ReadAsync(b, 0, 1) == 1 && b[0] == 0;
        }

        private static Task SendTextAsync(SshChannel channel, string text) =>
            channel.SendAsync(SshBuffer.From(Encoding.UTF8.GetBytes(text)), CancellationToken.None);

        // "/a/b", '/a/b' or /a/b -> /a/b (backslash escapes are undone inside double quotes).
        private static string Unquote(string s)
        {
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'') return s.Substring(1, s.Length - 2);
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                return Regex.Replace(s.Substring(1, s.Length - 2), @"\\(.)", "$1");
            return s;
        }
    }

    // Starts the listener and tells stdout once it listens, so a test can wait for that line.
    internal sealed class AnnouncingListenerFactory : ITcpListenerFactory
    {
        public Task<TcpListener> CreateTcpListenerAsync(IPAddress address, int port, bool canChangePort,
            TraceSource trace, CancellationToken cancellation)
        {
            var listener = new TcpListener(address, port);
            listener.Start();
            Console.Out.WriteLine($"listening on {address}:{((IPEndPoint)listener.LocalEndpoint).Port}");
            Console.Out.Flush();
            return Task.FromResult(listener);
        }
    }

    // Sends text on a channel's stderr (SSH_MSG_CHANNEL_EXTENDED_DATA), which the library has no call for;
    // an SshService is only used here for its access to the session's SendMessageAsync.
    internal sealed class StderrSender : Microsoft.DevTunnels.Ssh.Services.SshService
    {
        public StderrSender(SshSession session) : base(session) { }

        public Task SendAsync(SshChannel channel, string text) => SendMessageAsync(
            new StderrMessage { RecipientChannel = channel.RemoteChannelId, Text = text }, CancellationToken.None);

        private sealed class StderrMessage : ChannelMessage
        {
            public string Text;
            public override byte MessageType => 95;

            protected override void OnWrite(ref Microsoft.DevTunnels.Ssh.IO.SshDataWriter writer)
            {
                base.OnWrite(ref writer);
                writer.Write(1u); // SSH_EXTENDED_DATA_STDERR
                writer.WriteBinary(SshBuffer.From(Encoding.UTF8.GetBytes(Text)));
            }
        }
    }
}
