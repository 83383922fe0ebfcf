/*
 * Prompts repeatedly for device IP addresses. For each valid one, it copies a fixed set of
 * /var/log entries over a file transfer connection into a new desktop folder, zips that folder and
 * deletes it. Logging to a per-process file in the TEMP directory is opened first and must succeed
 * before any prompt appears. Each getLogs call does one full pass: create the folder, connect,
 * copy, disconnect, zip and clean up. Failures are reported to the console or the log, and the
 * program then moves on to the next address.
 */
using System.Diagnostics;
using System;
using System.Net;
using Elsalix.ElsalixFrame.Network;
using Elsalix.ElsalixFrame.Utilities;
using Ionic.Zip;
using System.Collections;

namespace getHalLogs
{
    class Program
    {
        /// <summary>
        /// getTempFilename replaces the [pid] token with the current process id, so runs that
        /// happen at the same time write separate log files.
        /// </summary>
        private const string LOG_FILE_SEED = "gethallogs.[pid].log";
        private const string COMPONENT = "getHalLogs";
        private const string CLASSNAME = "Program";
        
        static void Main(string[] args)
        {
            //initialize logging 
            try {
                // If logging cannot be opened, the program waits for a key so the error stays
                // visible, then exits without prompting.
                InitializeLogging();
            } catch(Exception e) {
                printException("Error setting up logging: ", e);
                Console.Write("Press any key");
                Console.ReadKey();
                return;
            }

            //loop until q is entered, getLogs for each ip entered
            for (string address = getNextAddress(); !address.StartsWith("q"); address = getNextAddress())
            {
                  IPAddress ip = null;
                  if (IPAddress.TryParse(address, out ip))
                  {
                      // The entered text is passed on, not the parsed IPAddress; ip serves only
                      // for the parse check.
                      getLogs(address);
                  }
            }
            Console.WriteLine("Have a great day!");
        }

        //set up logging output files
        private static void InitializeLogging()
        {
            IDictionary environment = Environment.GetEnvironmentVariables();
            // TEMP is read from the process environment, and getTempFilename joins it to the file
            // name with a backslash.
            string path = environment["TEMP"] as string;

            //open log file for writing
            string filename = getTempFilename(path, LOG_FILE_SEED);
            Elsalix.ElsalixFrame.Utilities.Logger.open(filename, true,
                Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.LOG, 100000);
        }

        private static string getTempFilename(string dir, string seed)
        {
            Process thisProcess = Process.GetCurrentProcess();
            // For example, process id 4321 gives gethallogs.4321.log.
            string filename = seed.Replace("[pid]", thisProcess.Id.ToString());

            return dir + "\\" + filename;
        }

        private static string getNextAddress()
        {
            Console.Write("Enter HAL IP Address or type q[uit] and hit Enter: ");
            return Console.ReadLine();
        }

        private static void getLogs(string address)
        {
            //create and open a directory on desktop
            string desktop = "";
            string newDir = "";
            try
            {
                desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The folder name is HalLogs.<address>.<year><month><day>.<hour><minute><second>,
                // with no part zero padded. A run in a later second therefore gets a new folder.
                newDir = "\\HalLogs." + address + "." + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + "." + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                desktop += newDir;
                System.IO.Directory.CreateDirectory(desktop);
            }
            catch(Exception e)
            {
                printException("Error creating output directory: " + desktop, e);
                return;
            }

            //open file transfer for this address
            FileTransfer ft = null;
            try
            {
                ft = new FileTransfer(address, "root", "<password>");
                ft.connect();
            }
            catch(Exception e)
            {
                // Connection failures are logged with full exception detail. The console shows
                // only the message text, because printException prints nothing more for a null
                // exception.
                ElsalixException logException = new ElsalixException(ElsalixException.Severity.WARN, COMPONENT, CLASSNAME,
                    "getLogs", e);
                Elsalix.ElsalixFrame.Utilities.Logger.log(logException);

                printException("Error connecting to HAL: " + address, null);

                // clean up directory if something didn't work
                try
                {
                    // Deletion errors are swallowed, so a failed cleanup does not replace the
                    // connection error already reported.
                    System.IO.Directory.Delete(desktop, true);
                }
                catch { };
                
                return;
            }

            //try to copy over each file 
            getfile(ft, "/var/log/discoApp.log", desktop + "\\discoApp.log");
            // Each getfile call handles its own errors, so a failed entry does not stop the
            // remaining copies.
            getfile(ft, "/var/log/dsc", desktop + "\\dsc");
            getfile(ft, "/var/log/ecm", desktop + "\\ecm");
            getfile(ft, "/var/log/hostops.log", desktop + "\\hostops.log");
            getfile(ft, "/var/log/hostsup.log", desktop + "\\hostsup.log");
            getfile(ft, "/var/log/hs", desktop + "\\hs");
            getfile(ft, "/var/log/lastlog", desktop + "\\lastlog");
            getfile(ft, "/var/log/messages", desktop + "\\messages");
            getfile(ft, "/var/log/mm", desktop + "\\mm");
            getfile(ft, "/var/log/pm", desktop + "\\pm");
            getfile(ft, "/var/log/run", desktop + "\\run");
            getfile(ft, "/var/log/syslog", desktop + "\\syslog");
            getfile(ft, "/var/log/webcontrols.log",desktop + "\\webcontrols.log");
            getfile(ft, "/var/log/wtmp", desktop + "\\wtmp");

            //close file transfer
            try
            {
                // A disconnect failure is reported but does not stop the zip step, since the
                // copied files are already on disk.
                ft.disconnect();
            }
            catch (Exception e)
            {
                ElsalixException logException = new ElsalixException(ElsalixException.Severity.WARN, COMPONENT, CLASSNAME,
                    "getLogs", e);
                Elsalix.ElsalixFrame.Utilities.Logger.log(logException);

                printException("Error disconnecting from HAL: " + address, null);
            }
            finally
            {
                ft = null;
            }

            //zip directory
            try
            {
                ZipFile newZip = new ZipFile();
                // "*" takes every log, with or without a dot in its name. The "\\" argument puts the
                // files at the root of the archive rather than under the full desktop path; that
                // needs the folder spelled with the separators of the system the tool runs on.
                newZip.AddSelectedFiles("*", desktop.Replace('\\', System.IO.Path.DirectorySeparatorChar), "\\");
                newZip.Save(desktop + ".zip");
            }
            catch (Exception e)
            {
                // When zipping fails, the unzipped folder is left in place and its path is
                // printed, so the copied logs stay available.
                Console.WriteLine("Logs saved to: " + desktop);
                printException("Error Zipping Directory", e);
                return;
            }

            //cleanup
            try
            {
                Console.WriteLine("Logs saved to: " + desktop + ".zip");
                Console.WriteLine();
                // The folder is removed only after the archive has been saved. The recursive
                // delete also removes copied subfolders.
                System.IO.Directory.Delete(desktop, true);
            }
            catch (Exception e)
            {
                printException("Error Deleting Directory", e);
            }
        }

        private static void getfile(FileTransfer ft, string from, string to)
        {
             try
             {
                 ft.getFile(from, to);
             }
             catch (System.Exception e)
             {
                 // Errors whose message contains scp protocol, in any letter case, go only to the
                 // log along with the source and target paths. Any other error is printed to the
                 // console.
                 if (e.Message.ToLower().Contains("scp protocol"))
                 {
                     Elsalix.ElsalixFrame.Utilities.Logger.log(
                         ElsalixException.Severity.WARN, COMPONENT, CLASSNAME, "getfile",
                         from, to);

                     ElsalixException logException = new ElsalixException(ElsalixException.Severity.WARN, COMPONENT, CLASSNAME,
                         "getfile", e);
                     Elsalix.ElsalixFrame.Utilities.Logger.log(logException);
                 }
                 else
                 {
                     printException("Error getting " + from, e);
                 }
             }
        }

        /// <summary>
        /// Prints the text, then the message, source and stack trace when e is not null. A blank
        /// line follows in every case to separate reports.
        /// </summary>
        private static void printException(string text, Exception e)
        {
            Console.WriteLine(text);
            if(e != null)
            {
                Console.WriteLine("Message:\t" + e.Message);
                Console.WriteLine("Source:\t\t" + e.Source);
                Console.WriteLine("StackTrace:\n" + e.StackTrace);
            }
            Console.WriteLine();
        }
    }
}
