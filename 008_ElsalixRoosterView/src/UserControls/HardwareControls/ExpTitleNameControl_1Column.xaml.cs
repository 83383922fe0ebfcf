/*
 * Drives the control's look purely through visual states, named by the values of two dependency
 * properties. A UISelectionState change jumps straight to the state named by the new value, with
 * transitions. A DeviceStatus change either plays the AnimOut state or goes directly to the state
 * named by the new status. After AnimOut, Storyboard_Completed calls AnimToNewState, which reads
 * DeviceStatus at that moment, so the two steps share only the property value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for ExpTitleNameControl_1Column.xaml
    /// </summary>
    public partial class ExpTitleNameControl_1Column : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to NORMAL, and WPF raises the callback only when the value actually changes, so
        /// setting NORMAL on a fresh control changes no state.
        /// </summary>
        public static readonly DependencyProperty UISelectionStateProperty = DependencyProperty.Register("UISelectionState",
                typeof(UI_SELECTION_STATE),
                typeof(ExpTitleNameControl_1Column),
                new FrameworkPropertyMetadata(UI_SELECTION_STATE.NORMAL, new PropertyChangedCallback(OnUISelectionStateChanged)));

        public UI_SELECTION_STATE UISelectionState
        {
            get { return (UI_SELECTION_STATE)GetValue(UISelectionStateProperty); }

            set { SetValue(UISelectionStateProperty, value); }
        }

        private static void OnUISelectionStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The enum member's name is used as the state name, so each UI_SELECTION_STATE value
            // needs a VisualState of the same name in the markup, or GoToState returns false and
            // the look stays as it was.
            VisualStateManager.GoToState(source as ExpTitleNameControl_1Column, e.NewValue.ToString(), true);
        }

        /// <summary>
        /// Starts at DEFAULT, so the first change always leaves DEFAULT and goes through AnimOut.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty = DependencyProperty.Register("DeviceStatus",
                typeof(Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL),
                typeof(ExpTitleNameControl_1Column),
                new FrameworkPropertyMetadata(Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT, new PropertyChangedCallback(OnDeviceStatusChanged)));

        public Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }

            set { SetValue(DeviceStatusProperty, value); }
        }

        /// <summary>
        /// Example: going from DEFAULT to OK matches the second test, so AnimOut plays and OK is
        /// applied when its storyboard completes. The old value is matched by name,
        /// case-insensitively, and the new value is matched by enum equality.
        /// </summary>
        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Leaving OK or DEFAULT plays AnimOut first, and its storyboard's Completed handler
            // then moves to the new status. Leaving any other status goes straight to the new
            // state with no fade, except that going to DEFAULT plays AnimOut.
            if ((string.Compare(e.OldValue.ToString(), Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL.OK.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                ||(string.Compare(e.OldValue.ToString(), Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT.ToString(), true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                ||((Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL)e.NewValue == Elsalix.Rooster.View.Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT))
                VisualStateManager.GoToState(source as ExpTitleNameControl_1Column, "AnimOut", false);

            else
                (source as ExpTitleNameControl_1Column).AnimToNewState();
        }

        #endregion Dependency Properties

        #region Constructor

        /// <summary>
        /// InitializeComponent loads the markup that defines the visual states named above.
        /// </summary>
        public ExpTitleNameControl_1Column()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Event Handers

        /// <summary>
        /// DeviceStatus is read when this runs, so if the status changed again during the fade,
        /// only the latest value is shown.
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            AnimToNewState();
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// useTransitions is false, so the target state is applied without any transition
        /// animation.
        /// </summary>
        private void AnimToNewState()
        {
            VisualStateManager.GoToState(this, DeviceStatus.ToString(),false);
        }

        #endregion    

    }
}
