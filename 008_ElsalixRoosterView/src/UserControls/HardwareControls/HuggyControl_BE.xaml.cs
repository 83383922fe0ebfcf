using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class HuggyControl_BE : UserControl
    {
        #region DependencyProperty DeviceStatus

        /// <summary>
        /// Starts at DEFAULT. Every change re-runs the visual state selection together with
        /// FamilyType.
        /// </summary>
        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register(
                "DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL),
                typeof(HuggyControl_BE),
                new FrameworkPropertyMetadata(
                    DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged  // pass events
                )
            );

        #endregion DependencyProperty DeviceStatus

        #region DependencyProperty FamilyType

        /// <summary>
        /// Starts at RoomProcessing, so a control with only DeviceStatus bound still resolves a
        /// state for that family.
        /// </summary>
        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register(
                "FamilyType", typeof(FAMILY_TYPE),
                typeof(HuggyControl_BE),
                new FrameworkPropertyMetadata(
                    FAMILY_TYPE.RoomProcessing, OnFamilyTypeChanged  // pass events
            )
        );

        #endregion DependencyProperty FamilyType

        /// <summary>
        /// Construct.
        /// </summary>
        public HuggyControl_BE()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the value that sets the state of the displayed device(s).
        /// Its type is an enum used by Session, Device, etc to track device status levels.
        /// This is never written to by the UI code, only read.
        /// Based on user interaction, this sets and resets appropriate visual states in the device's controls.
        /// </summary>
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

        /// <summary>
        /// Shared static callback; the instance check guards against the metadata being reused on
        /// another type.
        /// </summary>
        static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {

            HuggyControl_BE control = source as HuggyControl_BE;
            if (control != null)
            {
                control.updateDisplayState();
            }
        }

        /// <summary>
        /// The family of the displayed device.
        /// Together with DeviceStatus it selects the visual state of the control.
        /// </summary>
        [Category("Elsalix")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FAMILY_TYPE FamilyType
        {
            get
            {
                return (FAMILY_TYPE)GetValue(FamilyTypeProperty);
            }
            set
            {
                SetValue(FamilyTypeProperty, value);
            }
        }

        static void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {

            HuggyControl_BE control = source as HuggyControl_BE;
            if (control != null)
            {
                control.updateDisplayState();
            }
        }

        /// <summary>
        /// The converter's result name must match a VisualState in the XAML's Device_State group.
        /// If no state has that name, GoToState returns false and the look stays unchanged.
        /// </summary>
        void updateDisplayState()
        {
            DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();
            // The array order, family first and then status, is what the multi-value converter
            // expects. Its other arguments are unused here, so they are passed as null.
            DEVICE_FAMILY_STATUS_UI_STATE uiState = (DEVICE_FAMILY_STATUS_UI_STATE)converter.DoConvert(new object [] { this.FamilyType, this.DeviceStatus }, null, null, null);
            // Transitions are off, so the state switches at once with no animation.
            VisualStateManager.GoToState(this, uiState.ToString(), false);
        }
    }
}
