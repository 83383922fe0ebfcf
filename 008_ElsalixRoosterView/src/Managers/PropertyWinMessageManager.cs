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
using Elsalix.Rooster.View.Windows.Property.Processing.DSP;
using Elsalix.Rooster.View.Windows.Property.Processing.Events;
using Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.View.Windows.Property.Processing.Linking;
using Elsalix.Rooster.View.Windows.Property.Processing.WebControls;
using Elsalix.Rooster.View.UserControls.PresetControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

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
    public class PropertyWinMessageManager
    {
        #region Locals

        private static Point? _nextWindowPosition;

        private readonly Window _mainWindow;
        private readonly IsBusyManager _isBusyManager;

        /// <summary>
        /// The open windows, each with the token family that opened it and what it was opened for.
        /// </summary>
        private readonly List<OpenWindow> _openWindows = new List<OpenWindow>();

        /// <summary>
        /// The windows hidden by "Hide All Properties during drag", shown again after it.
        /// </summary>
        private readonly List<Window> _hiddenWindows = new List<Window>();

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
            _isBusyManager = new IsBusyManager(mainWindow);

            Framework_VM main = VMLocator.MainStatic;

            // Property windows of the hardware and of the HAL (device property controls, network
            // settings, date and time) and the hardware control windows.
            register(main.PropertyWinMessenger, "Device Window", deviceWindow);
            register(main.PropertyWinMessenger, "Hardware Control Window", hardwareControlWindow);
            registerClose(main.PropertyWinMessenger, "Close Device Window", "Device Window");
            registerClose(main.PropertyWinMessenger, "Close Device Controls Window", "Hardware Control Window");
            registerClose(main.PropertyWinMessenger, "Close Hardware Control Window", "Hardware Control Window");

            // The DSP blocks' property windows.
            register(main.UIMessenger, "Show Block Properties", blockWindow);
            registerClose(main.PropertyWinMessenger, "Close DSPBlock Window", "Show Block Properties");

            // The web controls designer and its dialogs.
            register(main.PropertyWinMessenger, "Web Controls Window", payload => new WebControlsWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls User Access Window", payload => new WebControlsUserAccessWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls Generate QR Window", payload => new WebControlsGenerateQRWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls IP Address Window", payload => new WebControlsIPAddressWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls Image Properties Window", payload => new WebControlsImagePropertyWindow());
            registerPair(main.OperationWinMessenger, "Web Controls Page Item Properties Window", payload => new WebControlsPageItemPropertyWindow());

            // The linking windows and the presets panel.
            register(main.PropertyWinMessenger, "All Links Window", payload => new AllLinksWindow());
            register(main.PropertyWinMessenger, "Boolean Link Window", payload => new BooleanLinkWindow());
            register(main.PropertyWinMessenger, "Command Link Window", payload => new CommandLinkWindow());
            register(main.PropertyWinMessenger, "Level Link Window", payload => new LevelLinkWindow());
            register(main.PropertyWinMessenger, "Selector Link Window", payload => new SelectorLinkWindow());
            register(main.PropertyWinMessenger, "Link References Window", payload => new LinkReferencesWindow());
            register(main.OperationWinMessenger, "Create Link Window", payload => new CreateLinkWindow());
            register(main.PropertyWinMessenger, "Presets Window", payload => hostWindow("Presets", new PresetControl()));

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
            messenger.Register<MessagingPayload>(this, token, payload => show(token, payload, createWindow));
        }

        /// <summary>
        /// A dialog opened by its token and closed by "Close " and the same token.
        /// </summary>
        private void registerPair(IMessenger messenger, string token, Func<MessagingPayload, Window> createWindow)
        {
            register(messenger, token, createWindow);
            messenger.Register<MessagingPayload>(this, "Close " + token, payload => close(token, null));
        }

        /// <summary>
        /// Closes the windows of a token family opened for the payload's Parameter (a device,
        /// block or control item), or all of them when it has none.
        /// </summary>
        private void registerClose(IMessenger messenger, string closeToken, string openToken)
        {
            messenger.Register<MessagingPayload>(this, closeToken, payload => close(openToken, payload == null ? null : payload.Parameter ?? payload.DataContext));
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
                    || (source is Block_VM && dataContext == (source as Block_VM).PropertyVM))
                {
                    openWindow.Window.Close();
                }
            }
        }

        /// <summary>
        /// A device's property window: the HAL's date and time window, or a property window
        /// holding the device's mode control (digital remotes, logic in, relay out, IR) or the
        /// HAL's network settings.
        /// </summary>
        private Window deviceWindow(MessagingPayload payload)
        {
            object vm = payload == null ? null : payload.DataContext;
            if (vm == null)
            {
                return null;
            }
            switch (vm.GetType().Name)
            {
                case "AdjustHALDateTimeProperty_VM": return new AdjustHALDateTimeWindow();
                case "HALProperty_VM": return hostWindow("Network Settings", new NetworkSettingsControl());
                case "DR1Property_VM": return hostWindow("DR1", new DR1ModeControl());
                case "DR2Property_VM": return hostWindow("DR2", new DR2ModeControl());
                case "DR3Property_VM": return hostWindow("DR3", new DR3ModeControl());
                case "DR4Property_VM": return hostWindow("DR4", new DR4ModeControl());
                case "DR5Property_VM": return hostWindow("DR5", new DR5ModeControl());
                case "IRProperty_VM": return hostWindow("IR", new IRModeControl());
                case "LogicInProperty_VM": return hostWindow("Logic In", new LogicInModeControl());
                case "RelayOutProperty_VM": return hostWindow("Relay Out", new RelayOutModeControl());
            }
            return null;
        }

        /// <summary>
        /// The hardware control window of a remote: DR2's and DR3's own, the generic one for the
        /// others (DR1, RAD26).
        /// </summary>
        private Window hardwareControlWindow(MessagingPayload payload)
        {
            object vm = payload == null ? null : payload.DataContext;
            if (vm is DR2ControlProperty_VM)
            {
                return new DR2_HardwareControlWindow(vm as DR2ControlProperty_VM);
            }
            if (vm is DR3ControlProperty_VM)
            {
                return new DR3_HardwareControlWindow(vm as DR3ControlProperty_VM);
            }
            if (vm is HardwareControlProperty_VM)
            {
                return new HardwareControlWindow(vm as HardwareControlProperty_VM);
            }
            return null;
        }

        /// <summary>
        /// A DSP block's property window, by its property VM (the payload's, else the block's).
        /// </summary>
        private Window blockWindow(MessagingPayload payload)
        {
            if (payload == null)
            {
                return null;
            }
            BaseDSPBlockProperty_VM vm = payload.DataContext as BaseDSPBlockProperty_VM ?? (payload.Parameter as Block_VM)?.PropertyVM;
            if (vm is HalAnalogOutputProperty_VM)
            {
                return new HalAnalogOutputWindow(vm);
            }
            if (vm is RadMicInputProperty_VM)
            {
                return new RadMicInputWindow(vm);
            }
            return null;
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
                _isBusyManager.StopBusy();
            }
            else
            {
                _isBusyManager.StartBusy();
            }
        }

        #endregion Prompts
    }
}
