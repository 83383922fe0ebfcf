using System.Windows;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// A dialog for one operation, centred on the main window that owns it.
    /// </summary>
    public class OperationWindow : Window
    {
        public OperationWindow()
        {
            ShowInTaskbar = false;
            Window mainWindow = Application.Current == null ? null : Application.Current.MainWindow;
            if (mainWindow != null && mainWindow != this && mainWindow.IsLoaded)
            {
                Owner = mainWindow;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        /// <summary>
        /// Whether the user may resize the dialog.
        /// </summary>
        public bool IsResizable
        {
            get { return ResizeMode != ResizeMode.NoResize; }
            set { ResizeMode = value ? ResizeMode.CanResize : ResizeMode.NoResize; }
        }
    }
}
