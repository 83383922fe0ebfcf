using System.IO;
using Renci.SshNet;

namespace Elsalix.ElsalixFrame.Network
{
    /// <summary>
    /// Copies files from a HAL over SCP (SSH port 22).
    /// </summary>
    public class FileTransfer
    {
        private readonly ScpClient _client;

        public FileTransfer(string address, string user, string password)
        {
            _client = new ScpClient(address, user, password);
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
            _client.Download(remote, new FileInfo(local));
        }

        public void disconnect()
        {
            _client.Disconnect();
            _client.Dispose();
        }
    }
}
