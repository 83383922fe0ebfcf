using System;
using System.Globalization;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// A device's status (DEVICE_STATUS flags) to the level the workspace shows: ERROR when a
    /// flag tells of a fault, WARNING when one tells of low power or an update, OK for a running
    /// module only, DEFAULT when nothing is known.
    /// </summary>
    public class DeviceStatusUiLevelConverter : ValueConverterBase<DeviceStatusUiLevelConverter>
    {
        private const DEVICE_STATUS _errors = DEVICE_STATUS.MISMATCH | DEVICE_STATUS.RAD_RX_LOCK_FAIL | DEVICE_STATUS.RAD_TX_LOCK_FAIL
            | DEVICE_STATUS.FAILURE | DEVICE_STATUS.INCOMPATIBLE | DEVICE_STATUS.UNSUPPORTED | DEVICE_STATUS.MISSING | DEVICE_STATUS.UNEXPECTED
            | DEVICE_STATUS.DANTE_MODULE_ERROR | DEVICE_STATUS.RAD26AMP_DCOFFSET | DEVICE_STATUS.RAD26AMP_OVERCURRENT
            | DEVICE_STATUS.RAD26AMP_OVERTEMP | DEVICE_STATUS.DEVICE_RESOURCESEXCEEDED;

        private const DEVICE_STATUS _warnings = DEVICE_STATUS.HOST_FIRMWARE_UPDATING | DEVICE_STATUS.FIRMWARE_UPDATING
            | DEVICE_STATUS.REMOTE_PORT_POWER_LOW | DEVICE_STATUS.REMOTE_POWER_LOW | DEVICE_STATUS.RPI_POWER_LOW
            | DEVICE_STATUS.DANTE_MODULE_BOOTING | DEVICE_STATUS.DANTE_MODULE_FWUPDATING | DEVICE_STATUS.DANTE_MODULE_FAILSAFE;

        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetLevel(value is DEVICE_STATUS ? (DEVICE_STATUS)value : DEVICE_STATUS.DEFAULT);
        }

        public static DEVICE_STATUS_UI_LEVEL GetLevel(DEVICE_STATUS status)
        {
            if ((status & _errors) != 0)
            {
                return DEVICE_STATUS_UI_LEVEL.ERROR;
            }
            if ((status & _warnings) != 0)
            {
                return DEVICE_STATUS_UI_LEVEL.WARNING;
            }
            return status == DEVICE_STATUS.DEFAULT ? DEVICE_STATUS_UI_LEVEL.DEFAULT : DEVICE_STATUS_UI_LEVEL.OK;
        }
    }
}
