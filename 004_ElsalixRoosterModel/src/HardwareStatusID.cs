using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// There is a mirror enum tracks the hardware status flags on the host as HardwareStatusID.
    /// </summary>
    [Flags]
    public enum HardwareStatusID
    {
        /// <summary>
        /// Unknown is -1 with all bits set, so HasFlag on Unknown is true for every flag. Compare
        /// for Unknown before testing bits.
        /// </summary>
        Unknown = -1,
        OK = 0,
        /// <summary>
        /// Bits 0 to 3 exist only here. From bit 8 upward the positions match DeviceHealth members
        /// with the same names, so those flags keep their meaning across a cast.
        /// </summary>
        HostFirmwareUpdate = 1 << 0,
        ConfigDBFailedToLoad = 1 << 1,
        HostFailure = 1 << 2,
        DHCPConflict = 1 << 3,
        PeripheralFirmwareUpdate = 1 << 8,
        ConfigurationMismatch = 1 << 9,
        RADRxLockFailure = 1 << 10,
        RADTxLockFailure = 1 << 11,

        // RP-CP port power warning (RAD Port), an indicator at RAD host web and DR audio output module activated/deactivated LED indicator,
        //      only in Rooster body
        RemotePortPowerLow = 1 << 12,
        // Non-Redundant RP, GPI, GPO power warning, a RAD host LED indicator,
        //      only in rooster body
        RemotePowerLow = 1 << 13,

        PeripheralFailure = 1 << 14,
        DeviceNotSupported = 1 << 15,
        DeviceIncompatible = 1 << 16,

        /// <summary>
        /// LoadingConfig and SavingConfig have no DeviceHealth counterpart, so a cast to
        /// DeviceHealth leaves these bits unnamed.
        /// </summary>
        LoadingConfig = 1 << 17,
        SavingConfig = 1 << 18,

        RPIPowerLow = 1 << 19,
        ResourcesExceeded = 1 << 20,

        OperationFailure = 1 << 21,
    }
}
