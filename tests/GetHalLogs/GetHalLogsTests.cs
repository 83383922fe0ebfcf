/*
 * Each test starts the HalSshStub build with dotnet on a temp folder whose var/log holds every
 * name in Logs but one, waits for its "listening" line, and then runs getHalLogs.exe under Mono
 * with HOME, TEMP and the answers to its prompt redirected into the same temp tree. The checks
 * read the tool's stdout, the Desktop folder under that HOME, and the tool's log file in that
 * TEMP. Dispose kills the stub and removes the whole tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// getHalLogs run as its users run it (under Mono, answering its prompt), against the HAL
    /// stand-in of stubs/HalSshStub serving a folder of logs.
    /// </summary>
    public class GetHalLogsTests : IDisposable
    {
        private static readonly string[] Logs = { "discoApp.log", "dsc", "ecm", "hostops.log", "hostsup.log", "hs",
            "lastlog", "messages", "mm", "pm", "run", "syslog", "webcontrols.log", "wtmp" };
        /// <summary>
        /// This log is never written, so a fetch fails for it while all the others succeed.
        /// </summary>
        private const string Missing = "mm";

        private readonly string _root = Path.Combine(Path.GetTempPath(), "gethallogs-test-" + Guid.NewGuid().ToString("N"));
        private readonly string _home;
        private readonly string _temp;
        private readonly Process _hal;

        public GetHalLogsTests()
        {
            _home = Directory.CreateDirectory(Path.Combine(_root, "home")).FullName;
            _temp = Directory.CreateDirectory(Path.Combine(_root, "temp")).FullName;
            string logs = Directory.CreateDirectory(Path.Combine(_root, "hal", "var", "log")).FullName;
            foreach (string log in Logs.Where(l => l != Missing))
            {
                File.WriteAllText(Path.Combine(logs, log), "contents of " + log + "\n");
            }

            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // The test must run from build output inside the repository: the walk goes up one
            // folder at a time until it finds the folder that holds Elsalix.sln.
            while (!File.Exists(Path.Combine(repo, "Elsalix.sln")))
            {
                // BaseDirectory ends in a separator, and GetDirectoryName of "a/b/" gives "a/b",
                // so without the trim the first step would not move up at all.
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Takes the first HalSshStub.dll found under bin in any configuration folder; First
            // throws if the stub has not been built.
            string stub = Directory.GetFiles(Path.Combine(repo, "stubs", "HalSshStub", "bin"), "HalSshStub.dll",
                SearchOption.AllDirectories).First();
            // Only the folder is passed, so the stub takes its defaults: the default port and
            // user, and no discovery or envelope service.
            _hal = Process.Start(new ProcessStartInfo("dotnet", "\"" + stub + "\" \"" + Path.Combine(_root, "hal") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the stub prints its first line, which comes once the listener has
            // started, so the tool never connects before the server is ready.
            string line = _hal.StandardOutput.ReadLine();
            Assert.True(line != null && line.Contains("listening"), "the HAL stand-in did not start: " + line);
        }

        public void Dispose()
        {
            _hal.Kill();
            _hal.WaitForExit();
            Directory.Delete(_root, true);
        }

        private string RunGetHalLogs(string input)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "getHalLogs.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Lets Mono map the Windows-style paths the tool builds (backslashes, any letter case)
            // onto the Unix file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // HOME decides where the Desktop lies and TEMP where the tool writes its log, so both
            // land inside the test's tree.
            start.EnvironmentVariables["HOME"] = _home;
            start.EnvironmentVariables["TEMP"] = _temp;
            using (Process tool = Process.Start(start))
            {
                // All the answers are written up front and stdin is closed, so the tool never
                // waits for input; each answer ends with a newline, and "q" ends the prompt loop.
                tool.StandardInput.Write(input);
                tool.StandardInput.Close();
                // Reading all output before WaitForExit keeps the tool from blocking on a full
                // stdout pipe.
                string output = tool.StandardOutput.ReadToEnd();
                Assert.True(tool.WaitForExit(60000), "getHalLogs did not finish");
                return output;
            }
        }

        [Fact]
        public void CollectsTheHalsLogsIntoAZipOnTheDesktop()
        {
            // One address, then "q" to quit.
            string output = RunGetHalLogs("127.0.0.1\nq\n");

            string desktop = Path.Combine(_home, "Desktop");
            string zip = Directory.GetFiles(desktop, "HalLogs.127.0.0.1.*.zip").Single();
            // The logs must end up only in the zip, with no folder of them left on the Desktop.
            Assert.Empty(Directory.GetDirectories(desktop));
            // The tool prints a backslash before the file name, so the found path is rewritten to
            // match: ".../Desktop/HalLogs.127.0.0.1.X.zip" becomes
            // ".../Desktop\HalLogs.127.0.0.1.X.zip".
            Assert.Contains("Logs saved to: " + zip.Replace(desktop + "/", desktop + "\\"), output);
            Assert.Contains("Error getting /var/log/" + Missing, output);
            using (ZipFile archive = ZipFile.Read(zip))
            {
                string[] expected = Logs.Where(l => l != Missing).OrderBy(l => l).ToArray();
                // Both lists are sorted, so the zip's entry order does not matter, but every
                // present log must appear exactly once and the missing one not at all.
                Assert.Equal(expected, archive.Entries.Select(e => e.FileName).OrderBy(n => n).ToArray());
                foreach (ZipEntry entry in archive)
                {
                    using (StreamReader reader = new StreamReader(entry.OpenReader()))
                    {
                        Assert.Equal("contents of " + entry.FileName + "\n", reader.ReadToEnd());
                    }
                }
            }
        }

        [Fact]
        public void SkipsWhatIsNoAddressAndReportsAHalThatDoesNotAnswer()
        {
            // Nothing listens on 127.0.0.2: the stand-in is bound to 127.0.0.1 alone.
            string output = RunGetHalLogs("not an address\n127.0.0.2\nq\n");

            // Splitting on the prompt and subtracting one counts the prompts: three, one before
            // each of the three input lines, so the bad address is skipped and asked for again.
            Assert.Equal(3, output.Split(new[] { "Enter HAL IP Address" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("Error connecting to HAL: 127.0.0.2", output);
            Assert.EndsWith("Have a great day!", output.TrimEnd());
            string desktop = Path.Combine(_home, "Desktop");
            // The failed run must leave no Desktop at all, or only an empty one.
            Assert.True(!Directory.Exists(desktop) || !Directory.EnumerateFileSystemEntries(desktop).Any());
            // Single requires exactly one log file in TEMP; it must hold a tab-separated entry
            // naming the failing method and the refused connection.
            string log = File.ReadAllText(Directory.GetFiles(_temp, "gethallogs.*.log").Single());
            Assert.Contains("getHalLogs\tProgram\tgetLogs", log);
            Assert.Contains("refused", log, StringComparison.OrdinalIgnoreCase);
        }
    }
}
