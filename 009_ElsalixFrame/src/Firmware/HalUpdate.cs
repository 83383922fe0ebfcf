/*
 * Updates a HAL by copying each firmware package to its /tmp/ folder over SCP and then running
 * "halupdate" on it over SSH; Reboot runs "reboot" the same way. Update and Reboot each open their
 * own SSH and SCP clients with open and dispose them in close, whether they succeed or fail. Any
 * failure leaves as a HalUpdateException. Abort may be called while Update runs: it sets a flag
 * and closes the clients, so the running step fails and the update ends as aborted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Renci.SshNet;
using Elsalix.ElsalixFrame.Network;

namespace Elsalix.Firmware
{
    /// <summary>
    /// Updates a HAL's firmware over SSH: each package (the common ones first) is copied to the
    /// HAL's /tmp by SCP and installed there by the HAL's "halupdate" command; Reboot runs
    /// "reboot". Progress is reported per package through OnProgress.
    /// </summary>
    public class HalUpdate
    {
        private const string USER = "root";
        private const string PASSWORD = "PASSWORD_PLACEHOLDER";
        private const string REMOTE_FOLDER = "/tmp/";

        public delegate void ProgressHandler(HalUpdate updater, double progress, string action, string package);
        public event ProgressHandler OnProgress;

        private readonly List<string> _commonPackages = new List<string>();
        private SshClient _ssh;
        private ScpClient _scp;
        private bool _aborted;

        /// <summary>
        /// Adds a package installed before the one given to Update.
        /// </summary>
        public void AddCommonPackage(string path)
        {
            _commonPackages.Add(path);
        }

        /// <summary>
        /// Copies and installs the common packages, then the package, on the HAL at address.
        /// </summary>
        public void Update(string address, string packagePath)
        {
            // The package list is a copy, so adding the given package leaves the common list
            // unchanged between calls.
            List<string> packages = new List<string>(_commonPackages);
            packages.Add(packagePath);
            foreach (string package in packages)
            {
                // Every file is checked before connecting, so a missing package fails before any
                // package is installed.
                if (!File.Exists(package))
                {
                    throw new HalUpdateException("No firmware package: " + package);
                }
            }
            try
            {
                open(address);
                for (int i = 0; i < packages.Count; i++)
                {
                    // Backslashes become slashes so that the file name is cut after either
                    // separator; it is also the name used on the HAL.
                    string name = Path.GetFileName(packages[i].Replace('\\', '/'));
                    checkAborted();
                    progress(i, packages.Count, 0.0, "Uploading", name);
                    // Each package's progress runs in two halves: the upload fills 0 to 0.5 and
                    // the install fills 0.5 to 1.0.
                    int index = i;
                    EventHandler<Renci.SshNet.Common.ScpUploadEventArgs> uploading = (s, e) =>
                        progress(index, packages.Count, e.Size > 0 ? 0.5 * e.Uploaded / e.Size : 0.5, "Uploading", name);
                    _scp.Uploading += uploading;
                    _scp.Upload(new FileInfo(packages[i]), REMOTE_FOLDER + name);
                    // The handler is removed so that the next package's upload is not also
                    // reported under this package's index and name.
                    _scp.Uploading -= uploading;
                    checkAborted();
                    progress(i, packages.Count, 0.5, "Installing", name);
                    run("halupdate " + REMOTE_FOLDER + name);
                    progress(i, packages.Count, 1.0, "Done", name);
                }
            }
            catch (HalUpdateException)
            {
                // Exceptions raised here already carry their message and pass through unwrapped.
                throw;
            }
            catch (Exception ex)
            {
                // After Abort the closed clients make the running step fail; the message then says
                // the update was aborted instead of giving that failure.
                throw new HalUpdateException(_aborted ? "Firmware update aborted" : ex.Message, ex);
            }
            finally
            {
                close();
            }
        }

        /// <summary>
        /// Reboots the HAL at address.
        /// </summary>
        public void Reboot(string address)
        {
            try
            {
                open(address);
                run("reboot");
            }
            catch (HalUpdateException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new HalUpdateException(ex.Message, ex);
            }
            finally
            {
                close();
            }
        }

        /// <summary>
        /// Stops an update in progress; it ends with a HalUpdateException.
        /// </summary>
        public void Abort()
        {
            // The flag is set before closing so that the failure that closing causes is reported
            // as an abort.
            _aborted = true;
            close();
        }

        private void open(string address)
        {
            // The SSH client runs the commands and the SCP client copies the files; both use the
            // same port, user and password.
            _ssh = new SshClient(address, FileTransfer.Port, USER, PASSWORD);
            _scp = new ScpClient(address, FileTransfer.Port, USER, PASSWORD);
            _ssh.Connect();
            _scp.Connect();
        }

        private void close()
        {
            // The fields are cleared before disposing, so a second close, as when Abort runs
            // before the finally block, finds them null and disposes nothing twice.
            SshClient ssh = _ssh;
            ScpClient scp = _scp;
            _ssh = null;
            _scp = null;
            if (ssh != null)
            {
                ssh.Dispose();
            }
            if (scp != null)
            {
                scp.Dispose();
            }
        }

        private void run(string command)
        {
            SshCommand result = _ssh.RunCommand(command);
            // A nonzero exit status fails the update, with the command's trimmed error output in
            // the message.
            if (result.ExitStatus != 0)
            {
                throw new HalUpdateException(command + " failed: " + result.Error.Trim());
            }
        }

        private void checkAborted()
        {
            if (_aborted)
            {
                throw new HalUpdateException("Firmware update aborted");
            }
        }

        // Progress runs from 0 to 100 over all packages.
        private void progress(int index, int count, double part, string action, string package)
        {
            ProgressHandler handler = OnProgress;
            if (handler != null)
            {
                // Example: with 2 packages, the second package's install starts at 100 × (1 + 0.5)
                // / 2 = 75.
                handler(this, 100.0 * (index + part) / count, action, package);
            }
        }
    }
}
