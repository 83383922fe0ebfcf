/*
 * Declares two audio module device kinds, AM1 and AM2, that add nothing to Device. Each
 * constructor hands its arguments to the matching base constructor. A device can be made new by
 * model under a parent port, loaded from a device message, copied deep or shallow from another
 * device, or pasted from a message under a port. Every constructor is internal, so only the model
 * assembly makes these devices.
 */
using System;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Audio module.
    /// </summary>
    [Serializable]
    public class AM1 : Device
    {
        internal AM1(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal AM1(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal AM1(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal AM1(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Audio module.
    /// </summary>
    [Serializable]
    public class AM2 : Device
    {
        /// <summary>
        /// AM2 repeats AM1's constructors one for one.
        /// </summary>
        internal AM2(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal AM2(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal AM2(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal AM2(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }
}
