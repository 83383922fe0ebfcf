/*
 * Drives the visual state of an expansion title bar from a device status combined with a family
 * type that the constructor fixes to EXP. Only DeviceStatus is a dependency property, so only its
 * changes trigger a refresh, and FamilyType is simply read at that moment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Converters;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for ExpansionTitleBar_BE.xaml
    /// </summary>
    public partial class ExpansionTitleBar_BE
    {
        /// <summary>
        /// A plain property, so assigning it doesn't refresh the visual state; the new value is
        /// picked up only on the next DeviceStatus change.
        /// </summary>
        public FAMILY_TYPE FamilyType { get; set; }

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(ExpansionTitleBar_BE),
                                        new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT,
                                                                      new PropertyChangedCallback(OnDeviceStatusChanged)));

        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        /// <summary>
        /// Static and shared by all instances; the sender is cast back to this control and anything
        /// else is skipped.
        /// </summary>
        static private void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var baseDevice = source as ExpansionTitleBar_BE;
            if (baseDevice != null)
            {
                baseDevice.updateDisplayState();
            }
        }

        private void updateDisplayState()
        {
            var converter = new DeviceStatusAndFamilyUiStateConverter();
            object[] values = { FamilyType, DeviceStatus };
            var displayState = (DEVICE_FAMILY_STATUS_UI_STATE)converter.DoConvert(values, null, null, null);
            // Moves to the visual state named after the converter's result, without transition
            // animation.
            VisualStateManager.GoToState(this, displayState.ToString(), false);
        }

        public ExpansionTitleBar_BE()
        {
            this.InitializeComponent();
            FamilyType = FAMILY_TYPE.EXP; 
        }
    }
}
