/*
 * Declares six digital remote device types that add no state or behavior of their own. DR1, DR2
 * and DR3 derive from DR, so they gain its display FontFamily, which is read on first use from the
 * peripheral parameter with key FONT_FAMILY_KEY on the remote's first peripheral. DR4, DR5 and DR6
 * derive straight from Device and have no font family. Every class offers the same four internal
 * constructors, each passing its arguments unchanged to its base, so how a remote is built,
 * loaded, copied or pasted is decided by Device alone.
 */
using System;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Digital remote: level.
    /// </summary>
    [Serializable]
    public class DR1 : DR
    {
        /// <summary>
        /// Builds a new remote on parentPort with the given model number; the arguments pass
        /// through DR to Device's matching constructor.
        /// </summary>
        internal DR1(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        /// <summary>
        /// Loads a remote from its stored device message, as when a configuration is read.
        /// </summary>
        internal DR1(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        /// <summary>
        /// Copies deviceToCopy; deep is handed on as given, and what it changes is settled inside
        /// Device.
        /// </summary>
        internal DR1(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        /// <summary>
        /// Creates a remote from a device message on a port; paste is passed through, so pasted and
        /// loaded messages are told apart only in Device.
        /// </summary>
        internal DR1(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Digital remote: level and selector.
    /// </summary>
    [Serializable]
    public class DR2 : DR
    {
        /// <summary>
        /// The same four forwarding constructors as DR1; DR2 gets its font family from DR as well.
        /// </summary>
        internal DR2(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal DR2(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal DR2(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal DR2(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Digital remote: levels and selectors.
    /// </summary>
    [Serializable]
    public class DR3 : DR
    {
        /// <summary>
        /// DR3 also inherits DR's lazily bound font family, so its first peripheral is the one
        /// whose parameters are looked up.
        /// </summary>
        internal DR3(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal DR3(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal DR3(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal DR3(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Digital remote: logic, levels and IR.
    /// </summary>
    [Serializable]
    public class DR4 : Device
    {
        /// <summary>
        /// DR4 derives from Device, not DR, so it has no FontFamily property; its constructors go
        /// straight to Device.
        /// </summary>
        internal DR4(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal DR4(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal DR4(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal DR4(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Digital remote: logic in and out.
    /// </summary>
    [Serializable]
    public class DR5 : Device
    {
        /// <summary>
        /// DR5 likewise skips DR, so it has no display font setting.
        /// </summary>
        internal DR5(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal DR5(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal DR5(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal DR5(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Digital remote.
    /// </summary>
    [Serializable]
    public partial class DR6 : Device
    {
        /// <summary>
        /// DR6 is declared partial; these constructors forward straight to Device without passing
        /// through DR.
        /// </summary>
        internal DR6(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal DR6(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal DR6(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal DR6(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }
}
