using System.Windows;

namespace ConfigViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Stays null when no arguments are given; MainWindow checks for null before reading the
        /// first entry.
        /// </summary>
        public static string[] CmdLineArgs = null;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Only a non-empty argument list is kept.
            if (e.Args.Length > 0)
            {
                // Save the command line given: we only look at the
                // first one, which needs to be the new configuration
                // file to load.
                CmdLineArgs = e.Args;
            }
        }
    }
}
