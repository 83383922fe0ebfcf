namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    #region

    using System.Windows;
    using System.Windows.Input;

    using Elsalix.Rooster.View.Managers;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.Rooster.ViewModel.HardwareWorkspace;
    using Elsalix.Rooster.ViewModel.Utility;

    using System.Windows.Controls;

    using Elsalix.BridaNix.Utilities;

    using Elsalix.Rooster.View.Enums;
    using Elsalix.Rooster.ViewModel;

    using ContextMenu = System.Windows.Controls.ContextMenu;
    using Control = System.Windows.Controls.Control;
    using MenuItem = System.Windows.Controls.MenuItem;
    #endregion

    /// <summary>
    ///     The container for displaying and configuring a desired device
    /// </summary>
    public partial class RadDisplayControl : UserControl
    {
        #region Static Fields

        /// <summary>
        ///     The hardware model property.
        /// </summary>
        public static readonly DependencyProperty HardwareModelProperty =
            DependencyProperty.Register(
                "HardwareModel",
                typeof(DEVICE_MODEL),
                typeof(RadDisplayControl),
                new FrameworkPropertyMetadata(
                    DEVICE_MODEL.DEFAULT,
                    OnHardwareModelChanged));

        /// <summary>
        ///     The uI dnd highlight state property.
        /// </summary>
        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register(
                "UIDnDHighlightState",
                typeof(UI_DND_HIGHLIGHT_STATE),
                typeof(RadDisplayControl),
                new FrameworkPropertyMetadata(
                    UI_DND_HIGHLIGHT_STATE.NORMAL,
                    OnUIDnDHighlightStateChanged));

        /// <summary>
        /// The device status property.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register(
                "DeviceStatus",
                typeof(DEVICE_STATUS_UI_LEVEL),
                typeof(RadDisplayControl),
                new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="RadDisplayControl" /> class.
        /// </summary>
        public RadDisplayControl()
        {
            // The visual states named below live in the XAML, so the template must be loaded
            // before any GoToState call can find them.
            this.InitializeComponent();

            // Starts in the state named after DEVICE_MODEL.DEFAULT; the HardwareModel callback
            // only fires on a change, so the default value would never set a state on its own.
            VisualStateManager.GoToState(this, DEVICE_MODEL.DEFAULT.ToString(), true);
            CursorHelper.SetOnElement(ElsalixCursorType.RadWait, gridDevice);
        }
        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the hardware model.
        /// </summary>
        public DEVICE_MODEL HardwareModel
        {
            get
            {
                return (DEVICE_MODEL)this.GetValue(HardwareModelProperty);
            }

            set
            {
                this.SetValue(HardwareModelProperty, value);
            }
        }

        /// <summary>
        ///     Gets or sets the uI dnd highlight state.
        /// </summary>
        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get
            {
                return (UI_DND_HIGHLIGHT_STATE)this.GetValue(UIDnDHighlightStateProperty);
            }

            set
            {
                this.SetValue(UIDnDHighlightStateProperty, value);
            }
        }

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get
            {
                return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty);
            }
            set
            {
                SetValue(DeviceStatusProperty, value);
            }
        }

        #endregion

        #region Methods
        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            string state = string.Empty;
            // OK and DEFAULT both hide the status display; the compare is on enum names, ignoring
            // case, so renaming either enum member changes which levels are hidden.
            if (string.Compare(e.NewValue.ToString(), DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0 ||
                string.Compare(e.NewValue.ToString(), DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                state = "HIDE";

            }
            else
            {
                // Assumes the control is a RadDisplayControl whose DataContext is a Port_VM with a
                // detected device; any other context throws here.
                var control = source as RadDisplayControl;

                // A problem status is shown only when a device has been detected; for an unknown
                // model the state stays empty and the display keeps its current state.
                if ((control.DataContext as Port_VM).DetectedDeviceVM.DeviceModel != DEVICE_MODEL.DEFAULT)
                {
                    state = "SHOW";
                }
            }
            // An empty state name matches no visual state, so GoToState returns false and nothing
            // changes.
            VisualStateManager.GoToState(source as Control, state, false);
        }
        /// <summary>
        ///     The on hardware model changed.
        /// </summary>
        /// <param name="source">
        ///     The source.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Values of an enum property are boxed and never null, so this guard does not filter
            // any real change.
            if (e.NewValue != null)
            {
                var radDisplay = source as RadDisplayControl;
                var port = radDisplay.DataContext as Port_VM;
                // Reads the configured device, not the detected one used by the status callback;
                // the DataContext must be a Port_VM whose configured device is a Device_VM.
                var device = port.ConfiguredDeviceVM as Device_VM;
                if (device.Model == DEVICE_MODEL.DEFAULT)
                {
                    // With no configured model, the state is named after the new HardwareModel
                    // value and the type text is cleared.
                    VisualStateManager.GoToState(source as RadDisplayControl, e.NewValue.ToString(), false);
                    radDisplay.radTitle.txtControlType.Text = string.Empty;
                }
                else
                {
                    // With a configured model, the state follows the device family and the title
                    // shows the new HardwareModel name.
                    VisualStateManager.GoToState(source as RadDisplayControl, device.Family.ToString(), false);
                    radDisplay.radTitle.txtControlType.Text = e.NewValue.ToString();
                }
            }
        }

        /// <summary>
        ///     The on ui dnd highlight state changed.
        /// </summary>
        /// <param name="source">
        ///     The source.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private static void OnUIDnDHighlightStateChanged(
            DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            // No need to check the NULL since property has a default value
            VisualStateManager.GoToState(source as RadDisplayControl, e.NewValue.ToString(), true);
        }

        /// <summary>
        /// The stack panel_ mouse down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void stackPanelRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Selects the port's device through the shared hardware workspace view model; the
            // DataContext cast throws if it is not a Port_VM.
            ViewModel.VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((Port_VM)this.DataContext);

            // Marks the event handled so the mouse down does not bubble to parent elements.
            e.Handled = true;

        }

        /// <summary>
        ///     The title name control_ mouse double click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void titleNameControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click on the title picks a model for this port; a non-Port_VM DataContext
            // passes null to the command.
            ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute(this.DataContext as Port_VM);
        }

        private void gridDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount of 2 makes the second press of a double click open the properties; a
            // single press does nothing here.
            if(e.ClickCount == 2) //If DoubleClicked
            {
                // Places the property window one grid unit right of the title bar's left edge and
                // half a grid unit below its bottom, converted to screen coordinates.
                Point currentMousePoint = radTitle.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + radTitle.ActualHeight));
                // The position must be set before the command runs, since the command opens the
                // window that reads it.
                PropertyWinMessageManager.SetNextWindowPosition(currentMousePoint);
                var device = (this.DataContext as Port_VM).ConfiguredDeviceVM as Device_VM;
                ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(device);
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Stores the same position when the context menu opens, so a properties window opened
            // from the menu appears below the title bar.
            Point currentMousePoint = radTitle.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + radTitle.ActualHeight));
            PropertyWinMessageManager.SetNextWindowPosition(currentMousePoint);
        }
        #endregion
    }
}
