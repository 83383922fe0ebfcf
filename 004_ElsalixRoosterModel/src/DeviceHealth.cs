using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// There is a mirror enum tracks the hardware status flags on the host as HardwareStatusID.
    /// </summary>
    [Flags]
    public enum DeviceHealth
    {
        /// <summary>
        /// Unknown is -1 with all bits set, so HasFlag on Unknown is true for every flag. Compare
        /// for Unknown before testing bits.
        /// </summary>
        Unknown = -1,   // Unable to determine device status
        OK = 0,

        /// <summary>
        /// Bit positions equal those of the HardwareStatusID members with the same names, so a cast
        /// keeps these flags. Host-only bits 0-3, 17 and 18 have no name here.
        /// </summary>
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

        RPIPowerLow = 1 << 19,
        ResourcesExceeded = 1 << 20,

        OperationFailure = 1 << 21,
    }
}
