using System.IO;
using System.Windows;
using System.Windows.Threading;

using Elsalix.BridaNix.Utilities;
using Elsalix.ElsalixFrame.MVVM;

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
        private PropertyObserver<Configuration_VM> _loadStatusObserver;

        #endregion Locals

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            mergeTemplates();

            MainWindow mainWindow = new MainWindow();
            MainWindow = mainWindow;
            _propertyWinMessageManager = new PropertyWinMessageManager(mainWindow);
            mainWindow.Show();

            // Each load (open, new, apply...) shows the load status window as it starts; the window
            // follows the load status, and closes itself once the load is over.
            _loadStatusObserver = new PropertyObserver<Configuration_VM>(VMLocator.ConfigurationStatic)
                .RegisterHandler(n => n.LoadStatus, n =>
                {
                    if (n.LoadStatus == LOAD_STATUS.LOADING)
                    {
                        new ConfigLoadStatusWindow().Show();
                        ControlHelper.WaitForPriority(DispatcherPriority.Background);
                    }
                });
            if (e.Args.Length > 0)
            {
                VMLocator.ConfigurationStatic.Open(e.Args[0]);
            }
            else
            {
                // The new configuration's file of an earlier start is replaced.
                string file = Path.Combine(Path.GetTempPath(), "New Configuration.hal");
                File.Delete(file);
                VMLocator.ConfigurationStatic.New(file, DEVICE_MODEL.HAL3s);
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
