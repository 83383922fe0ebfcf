/*
 * Declares six expansion-unit device types that add no members of their own; their .NET type is
 * all that sets them apart. Every constructor passes its arguments unchanged to the matching
 * Device constructor, where all behavior lives. Each class carries its own [Serializable] because
 * that attribute is not inherited from Device. EXP1 differs from the five X-bus classes only in
 * that its model constructor calls Device's three-argument form and offers no addSyncMessage
 * argument.
 */
using System;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Expansion unit.
    /// </summary>
    [Serializable]
    public class EXP1 : Device
    {
        /// <summary>
        /// Builds a new unit of the given model attached to parentPort; unlike the X-bus classes,
        /// it has no addSyncMessage choice to pass on.
        /// </summary>
        internal EXP1(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        /// <summary>
        /// Rebuilds a unit from a device message alone, with no parent port given here.
        /// </summary>
        internal EXP1(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        /// <summary>
        /// Copies deviceToCopy under configMgr; deep is passed through for Device to decide how
        /// much is copied.
        /// </summary>
        internal EXP1(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        /// <summary>
        /// Rebuilds a unit from a message under parentPort; paste is passed through for Device to
        /// act on.
        /// </summary>
        internal EXP1(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Expansion unit, X bus.
    /// </summary>
    [Serializable]
    public class EXP1x : Device
    {
        /// <summary>
        /// addSyncMessage defaults to true, so callers that omit it make the same call as passing
        /// true; the same default holds in EXP2x, EXP3x, EXP5x and EXP7x.
        /// </summary>
        internal EXP1x(ConfigManager configMgr, DevicePort parentPort, uint model, bool addSyncMessage = true)
            : base(configMgr, parentPort, model, addSyncMessage)
        {
        }

        internal EXP1x(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal EXP1x(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal EXP1x(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Expansion unit, X bus.
    /// </summary>
    [Serializable]
    public class EXP2x : Device
    {
        internal EXP2x(ConfigManager configMgr, DevicePort parentPort, uint model, bool addSyncMessage = true)
            : base(configMgr, parentPort, model, addSyncMessage)
        {
        }

        internal EXP2x(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal EXP2x(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal EXP2x(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Expansion unit, X bus, with logic outputs.
    /// </summary>
    [Serializable]
    public class EXP3x : Device
    {
        internal EXP3x(ConfigManager configMgr, DevicePort parentPort, uint model, bool addSyncMessage = true)
            : base(configMgr, parentPort, model, addSyncMessage)
        {
        }

        /// <summary>
        /// The message-based and copy constructors take no addSyncMessage; only the model
        /// constructor has that choice.
        /// </summary>
        internal EXP3x(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal EXP3x(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal EXP3x(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Expansion unit, X bus.
    /// </summary>
    [Serializable]
    public class EXP5x : Device
    {
        internal EXP5x(ConfigManager configMgr, DevicePort parentPort, uint model, bool addSyncMessage = true)
            : base(configMgr, parentPort, model, addSyncMessage)
        {
        }

        internal EXP5x(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal EXP5x(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal EXP5x(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }

    /// <summary>
    /// Expansion unit, X bus.
    /// </summary>
    [Serializable]
    public class EXP7x : Device
    {
        internal EXP7x(ConfigManager configMgr, DevicePort parentPort, uint model, bool addSyncMessage = true)
            : base(configMgr, parentPort, model, addSyncMessage)
        {
        }

        internal EXP7x(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal EXP7x(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        /// <summary>
        /// These four constructors match EXP1x's one for one, so a change to Device's constructor
        /// signatures has to be made in all six classes.
        /// </summary>
        internal EXP7x(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }
    }
}
