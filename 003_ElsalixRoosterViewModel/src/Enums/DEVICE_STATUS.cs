/*
 * Flag set of device conditions stored as a 32-bit int; DEFAULT (0) means no flag is set. Bits
 * combine, so 0x0408 is MISSING plus RAD_RX_LOCK_FAIL. The highest flag, DEVICE_RESOURCESEXCEEDED
 * at 0x200000, fits well within Int32.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
    [Flags]
    public enum DEVICE_STATUS : Int32
    {
        DEFAULT = 0x0000,
        HOST_FIRMWARE_UPDATING = 0x0001,
        FIRMWARE_UPDATING = 0x0002,
        MISMATCH = 0x0004,
        RAD_RX_LOCK_FAIL = 0x0008,
        RAD_TX_LOCK_FAIL = 0x0010,
        REMOTE_PORT_POWER_LOW = 0x0020,
        REMOTE_POWER_LOW = 0x0040,
        FAILURE = 0x0080,
        INCOMPATIBLE = 0x0100,
        UNSUPPORTED = 0x0200,
        MISSING = 0x0400,
        UNEXPECTED = 0x0800,
        RPI_POWER_LOW = 0x1000,
        DANTE_MODULE_BOOTING = 0x2000,
        DANTE_MODULE_RUNNING = 0x4000,
        DANTE_MODULE_FWUPDATING = 0x8000,
        DANTE_MODULE_FAILSAFE = 0x10000,
        DANTE_MODULE_ERROR = 0x20000,
        RAD26AMP_DCOFFSET = 0x40000,
        RAD26AMP_OVERCURRENT = 0x80000,
        RAD26AMP_OVERTEMP = 0x100000,
        DEVICE_RESOURCESEXCEEDED = 0x200000
    }
}
