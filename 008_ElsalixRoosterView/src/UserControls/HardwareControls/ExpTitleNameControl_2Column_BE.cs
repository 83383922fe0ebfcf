/*
 * Shows a device title whose look follows two bindable inputs: a family type and a device status.
 * A change to either dependency property runs a static callback, which finds the owning control
 * and calls updateDisplayState. That method passes both current values to
 * DeviceStatusAndFamilyUiStateConverter and moves the control to the visual state named by the
 * result. Callbacks run only on a change, so the initial state set in XAML stays until a property
 * leaves DEFAULT.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class ExpTitleNameControl_2Column_BE
    {
        public ExpTitleNameControl_2Column_BE()
        {
            InitializeComponent();
        }

        #region DEVICE STATUS COLOR

        /// <summary>
        /// Defaults to DEVICE_STATUS_UI_LEVEL.DEFAULT; setting the value it already holds does not
        /// run OnDeviceStatusChanged.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(ExpTitleNameControl_2Column_BE),
                                        new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the instance comes from source; any other object type is
            // ignored.
            var huggyBackground = source as ExpTitleNameControl_2Column_BE;
            if (huggyBackground != null)
            {
                huggyBackground.updateDisplayState();
            }
        }

        #endregion //DEVICE STATUS COLOR

        #region FAMILY TYPE

        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register("FamilyType", typeof(FAMILY_TYPE), typeof(ExpTitleNameControl_2Column_BE),
                                        new FrameworkPropertyMetadata(FAMILY_TYPE.DEFAULT, OnFamilyTypeChanged));

        [Category("Elsalix"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FAMILY_TYPE FamilyType
        {
            get { return (FAMILY_TYPE)GetValue(FamilyTypeProperty); }
            set { SetValue(FamilyTypeProperty, value); }
        }

        private static void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var huggyBackground = source as ExpTitleNameControl_2Column_BE;
            if (huggyBackground != null)
            {
                huggyBackground.updateDisplayState();
            }
        }

        #endregion


        #region UI Update functions
        private void updateDisplayState()
        {
            var convertVisualState = new DeviceStatusAndFamilyUiStateConverter();
            // Both properties are read at call time, so the state is rebuilt from the pair
            // whichever one changed; the converter takes FamilyType first, then DeviceStatus.
            var visualState =
                (DEVICE_FAMILY_STATUS_UI_STATE)convertVisualState.DoConvert(
                    new object[] { FamilyType, DeviceStatus }, null, null, null);
            // The enum name is the state name, so each DEVICE_FAMILY_STATUS_UI_STATE value needs a
            // visual state of that exact name in the XAML; false switches without transitions.
            VisualStateManager.GoToState(this, visualState.ToString(), false);
        }

        #endregion //UI Update functions
    }

}
