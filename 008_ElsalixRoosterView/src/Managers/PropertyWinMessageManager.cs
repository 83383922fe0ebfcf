using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using GalaSoft.MvvmLight.Messaging;

using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.View.Utility;
using Elsalix.Rooster.View.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Managers
{
    /// <summary>
    /// The designer's window manager. It listens on the framework's messengers for the tokens
    /// that open and close windows, opens each window with the view model that the payload carries
    /// (MessagingPayload.DataContext), owned by the main window and placed where
    /// SetNextWindowPosition last asked, and closes the windows of a device, block or control item
    /// when that goes. It also hides the property windows during a drag, asks for image files,
    /// tells of files that could not be opened, and makes the designer busy on "Set Busy Action".
    /// </summary>
    public partial class PropertyWinMessageManager
    {
        #region Locals

        private static Point? _nextWindowPosition;

        private readonly Window _mainWindow;

        /// <summary>
        /// The open windows, each with the token family that opened it and what it was opened for.
        /// </summary>
        private readonly List<OpenWindow> _openWindows = new List<OpenWindow>();

        /// <summary>
        /// The windows hidden by "Hide All Properties during drag", shown again after it.
        /// </summary>
        private readonly List<Window> _hiddenWindows = new List<Window>();

        /// <summary>
        /// The device property windows, by the type name of the device's property VM.
        /// </summary>
        private readonly Dictionary<string, Func<Window>> _deviceWindows = new Dictionary<string, Func<Window>>();

        /// <summary>
        /// The hardware control windows, by the type name of the remote's control property VM.
        /// </summary>
        private readonly Dictionary<string, Func<object, Window>> _hardwareControlWindows = new Dictionary<string, Func<object, Window>>();

        private class OpenWindow
        {
            public Window Window;
            public string Token;
            public object Source;
        }

        #endregion Locals

        #region Constructor

        public PropertyWinMessageManager(Window mainWindow)
        {
            _mainWindow = mainWindow;

            Framework_VM main = VMLocator.MainStatic;

            // Property windows of the devices (a mode control, or the HAL's network settings or
            // date and time, by the type of the device's property VM) and the closing of a
            // device's windows when it goes.
            register(main.PropertyWinMessenger, "Device Window", deviceWindow);
            registerClose(main.PropertyWinMessenger, "Close Device Window", "Device Window");
            _deviceWindows["IRProperty_VM"] = () => hostWindow("IR", new IRModeControl());

            // The model to put on an empty port.
            register(main.PropertyWinMessenger, "Device Model Picker Window", modelPickerWindow);

            // The windows of each part of the designer (PropertyWinMessageManager.*.cs).
            registerDeviceWindows(main);
            registerHardwareControlWindows(main);
            registerBlockWindows(main);
            registerPresetsWindow(main);
            registerLinkingWindows(main);
            registerWebControlsWindows(main);
            registerConnectWindows(main);

            // Dragging on a workspace hides the property windows until the drop.
            main.PropertyWinMessenger.Register<MessagingPayload>(this, "Hide All Properties during drag", payload => hideAll());
            main.PropertyWinMessenger.Register<MessagingPayload>(this, "Show All Properties after drag", payload => showHidden());

            main.CommonWinMessenger.Register<MessagingPayload>(this, "Browse for Image File Window", browseForImageFile);
            main.PromptWinMessenger.Register<MessagingPayload>(this, "WebFileOpenFailed", webFileOpenFailed);
            main.UIMessenger.Register<MessagingPayload>(this, "Set Busy Action", setBusyAction);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Where (in screen coordinates) the next window opens; used once.
        /// </summary>
        public static void SetNextWindowPosition(Point point)
        {
            _nextWindowPosition = point;
        }

        /// <summary>
        /// Stops listening and closes the windows still open.
        /// </summary>
        public void Cleanup()
        {
            Framework_VM main = VMLocator.MainStatic;
            foreach (IMessenger messenger in new IMessenger[] { main.PropertyWinMessenger, main.OperationWinMessenger, main.UIMessenger, main.PromptWinMessenger, main.CommonWinMessenger })
            {
                messenger.Unregister(this);
            }
            foreach (OpenWindow openWindow in _openWindows.ToList())
            {
                openWindow.Window.Close();
            }
        }

        #endregion Public Methods

        #region Registration

        private void register(IMessenger messenger, string token, Func<MessagingPayload, Window> createWindow)
        {
            messenger.Register<MessagingPayload>(this, token, payload => show(token, payload, createWindow), true);
        }

        /// <summary>
        /// A dialog opened by its token and closed by "Close " and the same token.
        /// </summary>
        private void registerPair(IMessenger messenger, string token, Func<MessagingPayload, Window> createWindow)
        {
            register(messenger, token, createWindow);
            messenger.Register<MessagingPayload>(this, "Close " + token, payload => close(token, null), true);
        }

        /// <summary>
        /// Closes the windows of a token family opened for the payload's Parameter (a device,
        /// block or control item), or all of them when it has none.
        /// </summary>
        private void registerClose(IMessenger messenger, string closeToken, string openToken)
        {
            messenger.Register<MessagingPayload>(this, closeToken, payload => close(openToken, payload == null ? null : payload.Parameter ?? payload.DataContext), true);
        }

        #endregion Registration

        #region Windows

        private void show(string token, MessagingPayload payload, Func<MessagingPayload, Window> createWindow)
        {
            object dataContext = payload == null ? null : payload.DataContext;
            object source = payload == null ? null : payload.Parameter ?? payload.DataContext;

            // A window already open for the same view model comes to the front instead.
            OpenWindow open = _openWindows.FirstOrDefault(o => o.Token == token && (o.Source == source || (dataContext != null && o.Window.DataContext == dataContext)));
            if (open != null)
            {
                open.Window.Show();
                open.Window.Activate();
                _nextWindowPosition = null;
                return;
            }

            Window window = createWindow(payload);
            if (window == null)
            {
                _nextWindowPosition = null;
                return;
            }
            if (dataContext != null)
            {
                window.DataContext = dataContext;
            }
            if (window != _mainWindow && _mainWindow.IsLoaded)
            {
                window.Owner = _mainWindow;
            }
            if (_nextWindowPosition.HasValue)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = _nextWindowPosition.Value.X;
                window.Top = _nextWindowPosition.Value.Y;
                _nextWindowPosition = null;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            OpenWindow openWindow = new OpenWindow { Window = window, Token = token, Source = source };
            _openWindows.Add(openWindow);
            window.Closed += (sender, e) =>
            {
                _openWindows.Remove(openWindow);
                _hiddenWindows.Remove(window);
            };
            window.Show();
        }

        private void close(string token, object source)
        {
            foreach (OpenWindow openWindow in _openWindows.Where(o => o.Token == token).ToList())
            {
                object dataContext = openWindow.Window.DataContext;
                if (source == null || openWindow.Source == source || dataContext == source
                    || (source is Device_VM && dataContext == (source as Device_VM).PropertyVM)
                    || (source is Device_VM && (source as Device_VM).IsControlPropertyVMSet && dataContext == (source as Device_VM).ControlPropertyVM)
                    || (source is ViewModel.ProcessingWorkspace.Block_VM && dataContext == (source as ViewModel.ProcessingWorkspace.Block_VM).PropertyVM))
                {
                    openWindow.Window.Close();
                }
            }
        }

        /// <summary>
        /// A device's property window, by the type of the device's property VM.
        /// </summary>
        private Window deviceWindow(MessagingPayload payload)
        {
            Func<Window> createWindow;
            object vm = payload == null ? null : payload.DataContext;
            return vm != null && _deviceWindows.TryGetValue(vm.GetType().Name, out createWindow) ? createWindow() : null;
        }

        /// <summary>
        /// The device models to pick from for a port (the payload's Parameter): those of its
        /// palette family (the payload's DataContext); the one picked goes to the payload's Callback.
        /// </summary>
        private Window modelPickerWindow(MessagingPayload payload)
        {
            ListBox models = new ListBox
            {
                MinHeight = 200,
                ItemsSource = payload == null ? null : ((HardwarePaletteFamily_VM)payload.DataContext).Children.Select(device => device.Model).ToList()
            };
            return pickerWindow("Pick Model", models, "OK", () =>
            {
                if (models.SelectedItem != null && payload != null && payload.Callback != null)
                {
                    payload.Callback(models.SelectedItem);
                }
                return true;
            });
        }

        /// <summary>
        /// A window of a list above one button; the button or a double click in the list runs
        /// pick, and the window closes when pick returns true.
        /// </summary>
        private static Window pickerWindow(string title, Control list, string buttonText, Func<bool> pick)
        {
            Button button = new Button { Content = buttonText, IsDefault = true, Margin = new Thickness(0, 4, 0, 0) };
            DockPanel panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(button, Dock.Bottom);
            panel.Children.Add(button);
            panel.Children.Add(list);
            Window window = hostWindow(title, null);
            window.Content = panel;

            Action choose = () =>
            {
                if (pick())
                {
                    window.Close();
                }
            };
            button.Click += (sender, e) => choose();
            list.MouseDoubleClick += (sender, e) => choose();
            return window;
        }

        /// <summary>
        /// A property window holding a control of the slice that has no window of its own.
        /// </summary>
        private static Window hostWindow(string title, UserControl content)
        {
            return new PropertyWindow { Title = title, Content = content, SizeToContent = SizeToContent.WidthAndHeight };
        }

        private void hideAll()
        {
            foreach (OpenWindow openWindow in _openWindows)
            {
                if (openWindow.Window.IsVisible)
                {
                    openWindow.Window.Hide();
                    _hiddenWindows.Add(openWindow.Window);
                }
            }
        }

        private void showHidden()
        {
            foreach (Window window in _hiddenWindows.ToList())
            {
                window.Show();
            }
            _hiddenWindows.Clear();
        }

        #endregion Windows

        #region Parts

        partial void registerDeviceWindows(Framework_VM main);
        partial void registerHardwareControlWindows(Framework_VM main);
        partial void registerBlockWindows(Framework_VM main);
        partial void registerPresetsWindow(Framework_VM main);
        partial void registerLinkingWindows(Framework_VM main);
        partial void registerWebControlsWindows(Framework_VM main);
        partial void registerConnectWindows(Framework_VM main);

        #endregion Parts

        #region Prompts

        /// <summary>
        /// Asks for an image file, starting in the folder the payload names; the callback gets
        /// the chosen path, or null when the user cancels.
        /// </summary>
        private void browseForImageFile(MessagingPayload payload)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "Images|*.png;*.jpg;*.jpeg;*.gif",
                InitialDirectory = payload.Parameter as string ?? string.Empty
            };
            string path = dialog.ShowDialog(_mainWindow) == true ? dialog.FileName : null;
            if (payload.Callback != null)
            {
                payload.Callback(path);
            }
        }

        private void webFileOpenFailed(MessagingPayload payload)
        {
            WebFileError error = payload.Parameter as WebFileError;
            string message = error == null ? "The file could not be opened." : string.Format("{0} could not be opened ({1}).", error.FilePath, error.ErrorBits);
            MessageBox.Show(_mainWindow, message, _mainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void setBusyAction(MessagingPayload payload)
        {
            if (payload != null && payload.Parameter is BUSY_ACTION && (BUSY_ACTION)payload.Parameter == BUSY_ACTION.DONE)
            {
                CursorHelper.StopBusy();
            }
            else
            {
                CursorHelper.StartBusy(false);
            }
        }

        #endregion Prompts
    }
}
