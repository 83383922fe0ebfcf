/*
 * Shows a title element whose visual state follows two inputs, a family type and a device status.
 * A change to either dependency property calls one shared refresh. That refresh passes both
 * current values through DeviceStatusAndFamilyUiStateConverter and moves the control to the visual
 * state named after the result. Both values start at DEFAULT, and WPF calls change callbacks only
 * when a value actually differs, so no state is applied until at least one of them is set to
 * something else.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Elsalix.Rooster.View.Enums;
using System.ComponentModel;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class ExpTitleNameControl_1Column_BE : UserControl
    {
      // =====================================================================
      //  Device Status
      // =====================================================================

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(DEVICE_STATUS_UI_LEVEL), typeof(ExpTitleNameControl_1Column_BE),
                                        new FrameworkPropertyMetadata(DEVICE_STATUS_UI_LEVEL.DEFAULT,
                                                                      new PropertyChangedCallback(OnDeviceStatusChanged)));
        // -------------------------------------------
        public DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }
      // -------------------------------------------
      static private void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
         // The callback is static and shared by all instances, so the sender is cast back to this
         // control; any other object is ignored.
         ExpTitleNameControl_1Column_BE device = source as ExpTitleNameControl_1Column_BE;
         if (device != null)
         {
            device.updateDisplayState();
         }
      }
      

      // =====================================================================
      //  Family Type
      // =====================================================================

      public static readonly DependencyProperty FamilyTypeProperty =
           DependencyProperty.Register(    "FamilyType", typeof(FAMILY_TYPE), typeof(ExpTitleNameControl_1Column_BE),
                                           new FrameworkPropertyMetadata( FAMILY_TYPE.DEFAULT, new PropertyChangedCallback(OnFamilyTypeChanged)));

      // -------------------------------------------
      [Bindable(true), Category("Elsalix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public FAMILY_TYPE   FamilyType
      {
          get { return (FAMILY_TYPE)GetValue(FamilyTypeProperty); }
          set { SetValue(FamilyTypeProperty, value); }
      }
      // -------------------------------------------

      static private void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
         ExpTitleNameControl_1Column_BE device = source as ExpTitleNameControl_1Column_BE;
         if (device != null)
         {
            device.updateDisplayState();
         }
      }
      // -------------------------------------------
      private void updateDisplayState()
      {
         // A fresh converter is built on each refresh and called directly in code rather than from
         // a binding.
         DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();
         // Both current values are read here, whichever of the two changed, so the state always
         // reflects the pair; the converter receives them in this order, family first, then
         // status.
         object[] values = { FamilyType, DeviceStatus };
         DEVICE_FAMILY_STATUS_UI_STATE displayState = (DEVICE_FAMILY_STATUS_UI_STATE)converter.DoConvert(values, null, null, null);
         // The enum's name is used as the visual state name, so each DEVICE_FAMILY_STATUS_UI_STATE
         // value needs a state of that name in the XAML; with no match GoToState returns false and
         // the look stays as it was. Passing false skips transition animations.
         VisualStateManager.GoToState(this, displayState.ToString(), false);
      }



      // =====================================================================
      //  Constructor
      // =====================================================================

      public ExpTitleNameControl_1Column_BE()
        {
            this.InitializeComponent();
        }
    }
}
