/*
 * Code-behind for a title element that switches visual states for selection and device status.
 * When the previous status was OK or DEFAULT, a status change first enters an AnimOut state. A
 * storyboard completion handler then moves the control to the state named after the current
 * status. From any other previous status, the control goes straight to the new state.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;

#endregion  //using

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class ExpTitleNameControl_2Column : UserControl
    {
        #region DP UISelectionState
        
        public static readonly DependencyProperty UISelectionStateProperty =
            DependencyProperty.Register("UISelectionState", typeof(ViewModel.Enums.UI_SELECTION_STATE),
                typeof(ExpTitleNameControl_2Column), new FrameworkPropertyMetadata(ViewModel.Enums.UI_SELECTION_STATE.NORMAL, OnUISelectionStateChanged));

        public ViewModel.Enums.UI_SELECTION_STATE UISelectionState
        {
            get { return (ViewModel.Enums.UI_SELECTION_STATE)GetValue(UISelectionStateProperty); }
            set { SetValue(UISelectionStateProperty, value); }
        }

        private static void OnUISelectionStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The state names are the UI_SELECTION_STATE member names, entered with transitions.
            VisualStateManager.GoToState(source as ExpTitleNameControl_2Column, e.NewValue.ToString(), true);
        }

        #endregion  //DP UISelectionState


        #region DP DeviceStatus

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(View.Enums.DEVICE_STATUS_UI_LEVEL),
                typeof(ExpTitleNameControl_2Column), new FrameworkPropertyMetadata(View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public View.Enums.DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (View.Enums.DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }


        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // This tests the old value, not the new one. Leaving OK or DEFAULT (a case-insensitive
            // name match) plays AnimOut first, without transitions.
            if (
                (String.Compare(e.OldValue.ToString(), View.Enums.DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                ||
                (String.Compare(e.OldValue.ToString(), View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            )
            {
                VisualStateManager.GoToState(source as ExpTitleNameControl_2Column, "AnimOut", false);
            }
            else
            {
                (source as ExpTitleNameControl_2Column).AnimToNewState();
            }
        }

        #endregion  //DP DeviceStatus

        #region Ctor

        public ExpTitleNameControl_2Column()
        {
            InitializeComponent();
        }

        #endregion  //Ctor

        #region Misc

        /// <summary>
        /// Handler for a storyboard's Completed event; it finishes the two-step change by entering
        /// the state for the current status.
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            AnimToNewState();
        }

        private void AnimToNewState()
        {
            // Reads DeviceStatus at call time. For example, after a change from OK to another
            // status, the control enters that status's state once AnimOut completes.
            VisualStateManager.GoToState(this, DeviceStatus.ToString(), false);
        }

        #endregion //Misc
    }
}
