using System.IO;
using Renci.SshNet;

namespace Elsalix.ElsalixFrame.Network
{
    /// <summary>
    /// Copies files to and from a HAL over SCP (SSH, on Port).
    /// </summary>
    public class FileTransfer
    {
        private readonly ScpClient _client;

        /// <summary>
        /// The SSH port of the HALs, a setting of the program (22 unless set).
        /// </summary>
        public static int Port { get; set; } = 22;

        public FileTransfer(string address, string user, string password)
        {
            _client = new ScpClient(address, Port, user, password);
        }

        public void connect()
        {
            _client.Connect();
        }

        /// <summary>
        /// Copies the remote file to the local path; throws when the HAL has no such file.
        /// </summary>
        public void getFile(string remote, string local)
        {
            connectIfNeeded();
            _client.Download(remote, new FileInfo(local));
        }

        /// <summary>
        /// Copies the local file to the remote path.
        /// </summary>
        public void putFile(string local, string remote)
        {
            connectIfNeeded();
            _client.Upload(new FileInfo(local), remote);
        }

        /// <summary>
        /// Writes the bytes to the remote path.
        /// </summary>
        public void putBytes(byte[] bytes, string remote)
        {
            connectIfNeeded();
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                _client.Upload(stream, remote);
            }
        }

        public void disconnect()
        {
            _client.Disconnect();
            _client.Dispose();
        }

        // Host and the web pages transfer without calling connect first.
        private void connectIfNeeded()
        {
            if (!_client.IsConnected)
            {
                _client.Connect();
            }
        }
    }
}
