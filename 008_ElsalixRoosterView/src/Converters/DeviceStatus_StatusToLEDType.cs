using System;
using System.Globalization;

using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Turns a device's status into its LED. Expects value[0] as the connection flag and value[1]
    /// as the device's DEVICE_STATUS: offline the LED shows the not-detected state (off); with a
    /// HAL connected red for a fault, yellow for a warning, else green.
    /// </summary>
    public class DeviceStatus_StatusToLEDType : BridaNix.Converters.MultiValueConverterBase<DeviceStatus_StatusToLEDType>
    {
        public DeviceStatus_StatusToLEDType() : base()
        {
            ValidateValues = false;
        }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value[0] is bool) || !(bool)value[0] || !(value[1] is DEVICE_STATUS))
            {
                return LED_TYPE.RADStatus_Off;
            }
            switch (DeviceStatusUiLevelConverter.GetLevel((DEVICE_STATUS)value[1]))
            {
                case DEVICE_STATUS_UI_LEVEL.ERROR:
                    return LED_TYPE.Error;
                case DEVICE_STATUS_UI_LEVEL.WARNING:
                    return LED_TYPE.Warning;
                default:
                    return LED_TYPE.OK;
            }
        }
    }
}
