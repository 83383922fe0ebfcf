using System.Windows;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// A property window: a tool window owned by the main window, that can be pinned (kept open
    /// when the windows around it close) and is told when it goes out of view and back.
    /// </summary>
    public class PropertyWindow : Window
    {
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.Register("IsPinned", typeof(bool), typeof(PropertyWindow), new FrameworkPropertyMetadata(false));

        private WINDOW_MODE _mode = WINDOW_MODE.HIDDEN;

        public PropertyWindow()
        {
            WindowStyle = WindowStyle.ToolWindow;
            ShowInTaskbar = false;
            Window mainWindow = Application.Current == null ? null : Application.Current.MainWindow;
            if (mainWindow != null && mainWindow != this && mainWindow.IsLoaded)
            {
                Owner = mainWindow;
            }
            IsVisibleChanged += (sender, e) => updateMode();
            StateChanged += (sender, e) => updateMode();
        }

        public bool IsPinned
        {
            get { return (bool)GetValue(IsPinnedProperty); }
            set { SetValue(IsPinnedProperty, value); }
        }

        /// <summary>
        /// Called when the window comes into view (NORMAL) or goes out of it (HIDDEN).
        /// </summary>
        public virtual void ModeChanging(WINDOW_MODE windowMode)
        {
        }

        private void updateMode()
        {
            WINDOW_MODE mode = IsVisible && WindowState != WindowState.Minimized ? WINDOW_MODE.NORMAL : WINDOW_MODE.HIDDEN;
            if (mode != _mode)
            {
                _mode = mode;
                ModeChanging(mode);
            }
        }
    }
}
