/*
 * Declares two device types, RAD16z and RAD26, each with four internal constructors that forward
 * their arguments unchanged to the matching Device constructor. RAD16z adds nothing of its own;
 * RAD26 is partial, and its display, theme and line-count properties are declared in its other
 * partial parts.
 */
using System;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// RAD receiver with logic in and out.
    /// </summary>
    [Serializable]
    public class RAD16z : Device
    {
        internal RAD16z(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal RAD16z(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal RAD16z(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal RAD16z(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// RAD transmitter with display.
    /// </summary>
    [Serializable]
    public partial class RAD26 : Device
    {
        /// <summary>
        /// No display value is set here: each one is created, with no value, the first time it is
        /// read, through the first peripheral's parameter list.
        /// </summary>
        internal RAD26(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal RAD26(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal RAD26(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        /// <summary>
        /// paste goes to Device unchanged; nothing RAD26-specific is copied here, since its display
        /// values are peripheral parameters.
        /// </summary>
        internal RAD26(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }
}
