/*
 * Flag set of host conditions, with OK at 0. Unknown is -1, which has every bit set, so
 * Unknown.HasFlag returns true for any flag and a bitwise test on Unknown matches every condition.
 * The low bits hold host conditions, and the bits from 0x100 up hold peripheral and configuration
 * conditions.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
    [Flags]
    public enum HOST_STATUS : int
    {
        Unknown = -1,
        
        OK = 0x00000000,
        HostFirmwareUpdate = 0x00000001,
        ConfigDBFailedToLoad = 0x00000002,
        HostFailure = 0x00000004,
        DHCPConflict = 0x00000008,
        
        PeripheralFirmwareUpdate = 0x00000100,
        ConfigurationMismatch = 0x00000200,
        RADRxLockFailure = 0x00000400,
        RADTxLockFailure = 0x00000800,
        RemotePortPowerLow = 0x00001000,
        RemotePowerLow = 0x00002000,

        PeripheralFailure = 0x00004000,
        DeviceNotSupported = 0x00008000,
        DeviceIncompatible = 0x00010000,
        LoadingConfig = 0x00020000,
        SavingConfig = 0x00040000,
        RPIPowerLow = 0x00080000,
        ResourcesExceeded = 0x00100000,
        OperationFailure = 0x00200000
    }
}
