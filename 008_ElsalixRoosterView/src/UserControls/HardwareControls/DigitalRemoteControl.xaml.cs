/*
 * Code-behind for a device control whose data context is a Port_VM. Its dependency properties
 * write the hardware model into the title text and switch visual states for drag-and-drop
 * highlighting and device status. Mouse and context-menu handlers forward selection, model picking
 * and property display to commands on the hardware workspace view model. Before a properties
 * window can open, the handlers store a screen position just below the title.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using ViewModel = Elsalix.Rooster.ViewModel;
using Button = System.Windows.Controls.Button;

#endregion  //using

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class DigitalRemoteControl : UserControl
    {
        #region ctor

        public DigitalRemoteControl()
        {
            InitializeComponent();

            // Sets the mouse cursor on gridDevice. This has to follow InitializeComponent, because
            // gridDevice is created by the markup.
            BridaNix.Utilities.CursorHelper.SetOnElement(BridaNix.Utilities.ElsalixCursorType.MOUSE, gridDevice);
        }


        #endregion  //ctor

        #region DP HardwareModel
        
        /// <summary>
        /// Defaults to DEVICE_MODEL.DEFAULT, and each change writes the model's enum name into the
        /// title control's text.
        /// </summary>
        public static readonly DependencyProperty HardwareModelProperty =
            DependencyProperty.Register("HardwareModel", typeof(ViewModel.Enums.DEVICE_MODEL),
                typeof(DigitalRemoteControl), new FrameworkPropertyMetadata(ViewModel.Enums.DEVICE_MODEL.DEFAULT, OnHardwareModelChanged));

        public ViewModel.Enums.DEVICE_MODEL HardwareModel
        {
            get { return (ViewModel.Enums.DEVICE_MODEL)GetValue(HardwareModelProperty); }
            set { SetValue(HardwareModelProperty, value); }
        }

        private static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // A boxed enum value is never null, so every change passes this check and the text
            // becomes the member name, e.g. DEFAULT.
            if (e.NewValue != null)
            {
                (source as DigitalRemoteControl).drTitle.txtControlType.Text = e.NewValue.ToString();
            }
        }

        #endregion  //DP HardwareModel


        #region DP UIDnDHighlightState

        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register("UIDnDHighlightState", typeof(ViewModel.Enums.UI_DND_HIGHLIGHT_STATE),
                typeof(DigitalRemoteControl), new FrameworkPropertyMetadata(ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.NORMAL, OnUIDnDHighlightStateChanged));

        public ViewModel.Enums.UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return (ViewModel.Enums.UI_DND_HIGHLIGHT_STATE)GetValue(UIDnDHighlightStateProperty); }
            set { SetValue(UIDnDHighlightStateProperty, value); }
        }

        private static void OnUIDnDHighlightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Enters the visual state whose name equals the new enum member name, with
            // transitions, e.g. NORMAL enters the state named NORMAL.
            VisualStateManager.GoToState(source as DigitalRemoteControl, e.NewValue.ToString(), true);
        }

        #endregion  //DP UIDnDHighlightState


        #region DP DeviceStatus

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(View.Enums.DEVICE_STATUS_UI_LEVEL), 
                typeof(DigitalRemoteControl), new FrameworkPropertyMetadata(View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public View.Enums.DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (View.Enums.DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Maps the status to a visual state. OK and DEFAULT, matched case-insensitively by
            // name, select HIDE. Any other status selects SHOW only when the port's detected
            // device has a model other than DEFAULT; otherwise the state name stays empty.
            string strLevel = String.Empty;

            if (
                    (String.Compare(e.NewValue.ToString(), View.Enums.DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                    ||
                    (String.Compare(e.NewValue.ToString(), View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
               )
            {
                strLevel = "HIDE";
            }
            else if (((source as DigitalRemoteControl).DataContext as Port_VM).DetectedDeviceVM.DeviceModel != ViewModel.Enums.DEVICE_MODEL.DEFAULT)
            {
                strLevel = "SHOW";
            }

            // Passes false, so the state change uses no transition animation, unlike the highlight
            // state.
            VisualStateManager.GoToState(source as DigitalRemoteControl, strLevel, false);
        }

        #endregion  //DP DeviceStatus


        #region Mouse

        private void stackPanelRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Selects the port shown by this control; the direct cast requires DataContext to be a
            // Port_VM.
            Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((Port_VM)DataContext);
            // Marks the event handled so the mouse-down does not bubble further to parent
            // elements.
            e.Handled = true;
        }

        private void titleNameControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the title asks the workspace to pick a model for this port.
            Elsalix.Rooster.ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute(DataContext as Port_VM);
        }

        private void gridDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Acts only on the second click of a double-click; single left clicks pass through
            // without effect here.
            if (e.ClickCount == 2)
            {
                // Converts a point relative to the title into screen coordinates: one grid unit
                // from its left edge and half a grid unit below its bottom edge. For example, with
                // an ActualHeight of 20, y is half a grid unit plus 20.
                System.Windows.Point pointProperties = drTitle.PointToScreen(
                    new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + drTitle.ActualHeight));

                // The position is stored before the command executes, so it is already set when
                // the properties window is opened.
                PropertyWinMessageManager.SetNextWindowPosition(pointProperties);


                // Passes the port's configured device, which is null when ConfiguredDeviceVM is
                // not a Device_VM.
                Device_VM device = (DataContext as Port_VM).ConfiguredDeviceVM as Device_VM;
                Elsalix.Rooster.ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(device);
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Stores the same position when the context menu opens, so a properties window opened
            // from the menu also lands below the title.
            System.Windows.Point pointProperties = drTitle.PointToScreen(
                    new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + drTitle.ActualHeight));

            PropertyWinMessageManager.SetNextWindowPosition(pointProperties);
        }

        #endregion  //Mouse
    }
}
