using System;
using System.IO;
using System.Reflection;

using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's HAL on the network: connecting to it, and what Host asks of the
    /// configuration (its notes file, the update of a configuration file, the supported models).
    /// </summary>
    public partial class ConfigManager
    {
        private const string HAL_NOTES_FILE = "/config/notes.txt";   // where on the HAL its notes are kept

        private Host _host;

        /// <summary>
        /// How updateConfigFile changes a configuration file.
        /// </summary>
        public enum UpdateOperation
        {
            Update
        }

        /// <summary>
        /// The HAL the configuration is connected to; null offline.
        /// </summary>
        public Host Host
        {
            get { return _host; }
        }

        /// <summary>
        /// Connects the configuration to the HAL: what the Model sends goes to it from now on, and
        /// the Host reads the HAL's settings. Throws, and stays offline, when the HAL does not answer.
        /// </summary>
        public void Connect(Host host)
        {
            Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Connection", host.Name);
            _adapter.Connect(host.GetTargetIPAddress());
            _adapter.OnHostControlMessage += host.receiveAsyncHostControlMessage;
            _adapter.OnError += adapter_OnError;
            _host = host;
            host.connStatus = ConnectionStatus.Up;
            host.ConnectionStatus = ConnectionStatusID.Connected;
            host.InitializeDeviceSetup();
        }

        /// <summary>
        /// Goes offline.
        /// </summary>
        public void Disconnect()
        {
            Host host = _host;
            if (host == null)
                return;
            _adapter.OnHostControlMessage -= host.receiveAsyncHostControlMessage;
            _adapter.OnError -= adapter_OnError;
            _adapter.Disconnect();
            _host = null;
            host.disconnect();
            host.ConnectionStatus = ConnectionStatusID.NotInUse;
        }

        private void adapter_OnError(ElsalixException exception)
        {
            Disconnect();
        }

        /// <summary>
        /// OK for the models this application can update.
        /// </summary>
        internal DeviceReturn unsupportedHostDR(DeviceModel model)
        {
            return model == DeviceModel.HAL1 ? DeviceReturn.HAL1Unsupported : DeviceReturn.OK;
        }

        /// <summary>
        /// A new local file for the HAL's notes.
        /// </summary>
        internal string GenHALNotesFilename()
        {
            return Path.Combine(Path.GetTempPath(), "halnotes." + Guid.NewGuid().ToString("N") + ".txt");
        }

        /// <summary>
        /// Fetches the connected HAL's notes into a new local file and returns its path; "" when
        /// offline or the HAL has none.
        /// </summary>
        internal string getNotesFromHAL()
        {
            if (_host == null)
                return "";
            string filename = GenHALNotesFilename();
            try
            {
                _host.FTP.getFile(HAL_NOTES_FILE, filename);
                return filename;
            }
            catch (Exception ex)
            {
                Logger.log(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "", "No HAL notes: " + ex.Message);
                File.Delete(filename);
                return "";
            }
        }

        /// <summary>
        /// Writes the notes into the local file and, when connected, onto the HAL.
        /// </summary>
        internal void SendNotesToHAL(string filename, string notes)
        {
            File.WriteAllText(filename, notes);
            if (_host != null)
                _host.FTP.putFile(filename, HAL_NOTES_FILE);
        }

        /// <summary>
        /// Brings the configuration file at path to this application's configuration version;
        /// false when it can't be opened or written.
        /// </summary>
        internal bool updateConfigFile(string path, UpdateOperation operation)
        {
            DatabaseManager db = null;
            try
            {
                db = new DatabaseManager(path);
                db.WriteConfiguration(db.ReadHostDeviceId(), SupportedConfigVersion, ApplicationVersion);
                return true;
            }
            catch (Exception ex)
            {
                Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, operation.ToString(), ex.Message);
                return false;
            }
            finally
            {
                if (db != null)
                    db.Close();
            }
        }
    }
}
