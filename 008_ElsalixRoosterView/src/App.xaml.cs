using System.IO;
using System.Windows;

using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.View.Windows;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// The designer's start: the locator's view models, the window manager, the main window,
    /// then the configuration named on the command line (else a new one with a HAL3s, in a file
    /// of the temporary folder), its load shown by the load status window.
    /// </summary>
    public partial class App : Application
    {
        #region Locals

        private PropertyWinMessageManager _propertyWinMessageManager;

        #endregion Locals

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            mergeTemplates();

            MainWindow mainWindow = new MainWindow();
            MainWindow = mainWindow;
            _propertyWinMessageManager = new PropertyWinMessageManager(mainWindow);
            mainWindow.Show();

            // The load status window closes itself once the load is over.
            new ConfigLoadStatusWindow().Show();
            if (e.Args.Length > 0)
            {
                VMLocator.ConfigurationStatic.Open(e.Args[0]);
            }
            else
            {
                VMLocator.ConfigurationStatic.New(Path.Combine(Path.GetTempPath(), "New Configuration.hal"), DEVICE_MODEL.HAL3s);
            }
        }

        partial void mergeTemplates();

        protected override void OnExit(ExitEventArgs e)
        {
            _propertyWinMessageManager.Cleanup();
            base.OnExit(e);
        }
    }
}
