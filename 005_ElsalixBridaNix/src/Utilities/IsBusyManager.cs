using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// Helper class to manage nested busy/cursor capture requests
    /// </summary>
    public class IsBusyManager
    {
        bool _isBusy;
        int _busyCount;
        /// <summary>
        /// Window that receives mouse capture when no full-screen capture window is shown.
        /// </summary>
        Window _mainWindow;
        Window _busyWindow;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainWindow"></param>
        public IsBusyManager(Window mainWindow)
        {
            _mainWindow = mainWindow;
        }

        /// <summary>
        /// Sets the cursor to busy on the main window and captures the mouse to it.
        /// The full-screen mouse capture window requested through showMouseCaptureWindow
        /// is currently disabled.
        /// </summary>
        public void StartBusy(bool showMouseCaptureWindow = false)
        {
            // Counted before the _isBusy check so each StartBusy needs its own StopBusy; only the
            // first call (count 0 to 1) changes cursor and capture.
            _busyCount++;

            if (!_isBusy)
            {
                _isBusy = true;
                Mouse.OverrideCursor = Cursors.Wait;
                
                // The parameter is overwritten here, so the capture-window branch never runs and
                // the main window always takes the capture.
                showMouseCaptureWindow = false;
                if (showMouseCaptureWindow)
                {
                    _busyWindow = new Window
                    {
                        WindowStyle = WindowStyle.None,
                        WindowState = WindowState.Maximized,
                        ShowInTaskbar = false,
                        Background = (Brush)RH.Get("IXVOTEC.Brush.Almost_Transparent"), 
                        AllowsTransparency = true
                    };
                    _busyWindow.GotKeyboardFocus += window_GotKeyboardFocus;
                    _busyWindow.Show();
                    Mouse.Capture(_busyWindow);
                }
                else
                {
                    Mouse.Capture(_mainWindow);    
                }                
            }
        }

        /// <summary>
        /// Requests to stop the busy operation. It will automatically stop
        /// the busy state when the number of outstanding stop requests
        /// matches the number of start requests.
        /// </summary>
        public void StopBusy()
        {
            // Clamped at zero so an extra StopBusy with no matching start cannot drive the count
            // negative and leave later starts unbalanced.
            _busyCount = _busyCount > 0 ? _busyCount - 1 : 0;
            
            if (_busyCount == 0)
            {
                ResetBusy();
            }
        }

        /// <summary>
        /// Resets the busy state irrespective of the number of start requests that have been made
        /// </summary>
        public void ResetBusy()
        {
            if (_isBusy)
            {
                _isBusy = false;
                // Capture is released before the cursor override is cleared, undoing StartBusy's
                // steps in reverse order.
                Mouse.Capture(null);
                Mouse.OverrideCursor = null;
                if (_busyWindow != null)
                {
                    _busyWindow.GotKeyboardFocus -= window_GotKeyboardFocus;
                    _busyWindow.Close();
                    _busyWindow = null;    
                }
            }
            // Zeroed even when not busy, so after ResetBusy the next StartBusy begins a fresh
            // nesting level of one.
            _busyCount = 0;
        }

        void window_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving to the capture window can drop mouse capture, so it is taken back while
            // still busy.
            if (_isBusy)
            {
                Mouse.Capture(_busyWindow);
            }            
        }
    }
}
