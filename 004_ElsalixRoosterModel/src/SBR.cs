/*
 * Stands for any device model that has no class of its own. Each constructor passes its arguments
 * unchanged to the matching Device constructor, so SBR adds no state or behaviour of its own.
 */
using System;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Third-party device: any model that no other class stands for.
    /// </summary>
    [Serializable]
    public class SBR : Device
    {
        internal SBR(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal SBR(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal SBR(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        /// <summary>
        /// The paste flag only reaches Device; SBR does nothing with it.
        /// </summary>
        internal SBR(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }
}
