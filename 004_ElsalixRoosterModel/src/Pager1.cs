/*
 * Declares the paging station device type, whose four internal constructors pass their arguments
 * unchanged to the matching Device constructor and add nothing of their own.
 */
using System;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Paging station.
    /// </summary>
    [Serializable]
    public class Pager1 : Device
    {
        internal Pager1(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal Pager1(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        /// <summary>
        /// deep is passed through unchanged, so Device alone decides how much of deviceToCopy is
        /// copied.
        /// </summary>
        internal Pager1(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal Pager1(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }
}
