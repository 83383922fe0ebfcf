/*
 * Maps identifiers between the Model and the ViewModel's enums: control types and block type ids
 * both ways, device model numbers both ways, and one-way lookups of a model's family and a device
 * control's designer mode. Each mapping is a switch or simple arithmetic, with a fallback for
 * values it does not list (DEFAULT, Uncontrollable, RAD1, 0 or DISABLED). The pairs are not all
 * exact inverses: RAD26Level and Level both read as LEVEL, and block ids at or below the base read
 * as DEFAULT.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Converts the Model's ids (device models, control types) to the ViewModel's enums and back.
    /// </summary>
    public static class Model_IDConverters
    {
        #region Control types
        /// <summary>
        /// Extension on the Model's ControlType; both Level and RAD26Level read as LEVEL, and any
        /// type not listed, Uncontrollable among them, reads as DEFAULT.
        /// </summary>
        public static CONTROL_TYPE GetControlTypeFromControlTypeId(this ControlType controlType)
        {
            switch (controlType)
            {
                case ControlType.Toggle: return CONTROL_TYPE.BOOLEAN;
                case ControlType.Command: return CONTROL_TYPE.COMMAND;
                case ControlType.Selector: return CONTROL_TYPE.SELECTOR;
                case ControlType.Level:
                case ControlType.RAD26Level: return CONTROL_TYPE.LEVEL;
                case ControlType.Label: return CONTROL_TYPE.LABEL;
                case ControlType.Line: return CONTROL_TYPE.LINE;
                default: return CONTROL_TYPE.DEFAULT;
            }
        }

        /// <summary>
        /// Reverse of the method above, except that LEVEL always writes back as Level and never as
        /// RAD26Level, so a RAD26Level control passed through both comes back as Level; DEFAULT and
        /// any unlisted type write as Uncontrollable.
        /// </summary>
        public static ControlType GetControlTypeIdFromControlType(CONTROL_TYPE controlType)
        {
            switch (controlType)
            {
                case CONTROL_TYPE.BOOLEAN: return ControlType.Toggle;
                case CONTROL_TYPE.COMMAND: return ControlType.Command;
                case CONTROL_TYPE.SELECTOR: return ControlType.Selector;
                case CONTROL_TYPE.LEVEL: return ControlType.Level;
                case CONTROL_TYPE.LABEL: return ControlType.Label;
                case CONTROL_TYPE.LINE: return ControlType.Line;
                default: return ControlType.Uncontrollable;
            }
        }
        #endregion

        #region Block types
        /// <summary>
        /// The Model numbers the host's DSP block types as the designer's BLOCK_TYPE from 1000
        /// (ConfigManager's block type ids); its own blocks (a device's channel, the hidden
        /// passthru) are below and have no BLOCK_TYPE of their own.
        /// </summary>
        public const uint BLOCK_TYPE_ID_BASE = 1000;

        public static BLOCK_TYPE GetBlockTypeFromBlockTypeId(uint blockTypeId)
        {
            // Subtracts the base only above it: id 1005 gives (BLOCK_TYPE)5, while 1000 and every
            // lower id give DEFAULT; the test also keeps the unsigned subtraction from wrapping
            // below zero.
            return blockTypeId > BLOCK_TYPE_ID_BASE ? (BLOCK_TYPE)(blockTypeId - BLOCK_TYPE_ID_BASE) : BLOCK_TYPE.DEFAULT;
        }

        public static uint GetBlockTypeIdFromBlockType(BLOCK_TYPE blockType)
        {
            // Adds the base back with no range check: BLOCK_TYPE value 5 gives 1005, and any enum
            // value maps to 1000 or more.
            return BLOCK_TYPE_ID_BASE + (uint)blockType;
        }
        #endregion

        #region Device models
        /// <summary>
        /// The ViewModel's model of a Model model number; RAD1 for a third-party device, DEFAULT
        /// for no device.
        /// </summary>
        public static DEVICE_MODEL GetDeviceModel(uint modelID)
        {
            // Casts the raw number to the Model's DeviceModel and maps each listed member to its
            // ViewModel twin; some names differ only in case (HAL1X to HAL1x, Pager1 to PAGER1).
            switch ((DeviceModel)modelID)
            {
                case DeviceModel.HAL1: return DEVICE_MODEL.HAL1;
                case DeviceModel.HAL2: return DEVICE_MODEL.HAL2;
                case DeviceModel.HAL3: return DEVICE_MODEL.HAL3;
                case DeviceModel.HAL1X: return DEVICE_MODEL.HAL1x;
                case DeviceModel.HAL4: return DEVICE_MODEL.HAL4;
                case DeviceModel.HAL3s: return DEVICE_MODEL.HAL3s;
                case DeviceModel.EXP1: return DEVICE_MODEL.EXP1;
                case DeviceModel.EXP1X: return DEVICE_MODEL.EXP1x;
                case DeviceModel.EXP2X: return DEVICE_MODEL.EXP2x;
                case DeviceModel.EXP3X: return DEVICE_MODEL.EXP3x;
                case DeviceModel.EXP5X: return DEVICE_MODEL.EXP5x;
                case DeviceModel.EXP7X: return DEVICE_MODEL.EXP7x;
                case DeviceModel.DR1: return DEVICE_MODEL.DR1;
                case DeviceModel.DR2: return DEVICE_MODEL.DR2;
                case DeviceModel.DR3: return DEVICE_MODEL.DR3;
                case DeviceModel.DR4: return DEVICE_MODEL.DR4;
                case DeviceModel.DR5: return DEVICE_MODEL.DR5;
                case DeviceModel.DR6: return DEVICE_MODEL.DR6;
                case DeviceModel.AM1: return DEVICE_MODEL.AM1;
                case DeviceModel.AM2: return DEVICE_MODEL.AM2;
                case DeviceModel.Pager1: return DEVICE_MODEL.PAGER1;
                case DeviceModel.RAD16z: return DEVICE_MODEL.RAD16z;
                case DeviceModel.RAD26: return DEVICE_MODEL.RAD26;
                // A number not listed falls here: 0 gives DEFAULT, and any other unlisted number,
                // however large, gives RAD1.
                default: return modelID == 0 ? DEVICE_MODEL.DEFAULT : DEVICE_MODEL.RAD1;
            }
        }

        /// <summary>
        /// The Model's model number of a ViewModel model; RAD models without a class of their own
        /// are third-party devices, numbered 100 and up as the RAD16z (116) and RAD26 (126) are.
        /// </summary>
        public static uint GetModelID(DEVICE_MODEL model)
        {
            // Listed models give their DeviceModel member's number, the inverse of GetDeviceModel
            // for those models.
            switch (model)
            {
                case DEVICE_MODEL.HAL1: return (uint)DeviceModel.HAL1;
                case DEVICE_MODEL.HAL2: return (uint)DeviceModel.HAL2;
                case DEVICE_MODEL.HAL3: return (uint)DeviceModel.HAL3;
                case DEVICE_MODEL.HAL1x: return (uint)DeviceModel.HAL1X;
                case DEVICE_MODEL.HAL4: return (uint)DeviceModel.HAL4;
                case DEVICE_MODEL.HAL3s: return (uint)DeviceModel.HAL3s;
                case DEVICE_MODEL.EXP1: return (uint)DeviceModel.EXP1;
                case DEVICE_MODEL.EXP1x: return (uint)DeviceModel.EXP1X;
                case DEVICE_MODEL.EXP2x: return (uint)DeviceModel.EXP2X;
                case DEVICE_MODEL.EXP3x: return (uint)DeviceModel.EXP3X;
                case DEVICE_MODEL.EXP5x: return (uint)DeviceModel.EXP5X;
                case DEVICE_MODEL.EXP7x: return (uint)DeviceModel.EXP7X;
                case DEVICE_MODEL.DR1: return (uint)DeviceModel.DR1;
                case DEVICE_MODEL.DR2: return (uint)DeviceModel.DR2;
                case DEVICE_MODEL.DR3: return (uint)DeviceModel.DR3;
                case DEVICE_MODEL.DR4: return (uint)DeviceModel.DR4;
                case DEVICE_MODEL.DR5: return (uint)DeviceModel.DR5;
                case DEVICE_MODEL.DR6: return (uint)DeviceModel.DR6;
                case DEVICE_MODEL.AM1: return (uint)DeviceModel.AM1;
                case DEVICE_MODEL.AM2: return (uint)DeviceModel.AM2;
                case DEVICE_MODEL.PAGER1: return (uint)DeviceModel.Pager1;
                case DEVICE_MODEL.RAD16z: return (uint)DeviceModel.RAD16z;
                case DEVICE_MODEL.RAD26: return (uint)DeviceModel.RAD26;
                default:
                    string name = model.ToString();
                    uint number;
                    // Parses the digits after "RAD" in the enum name and adds 100, so a model
                    // named RAD8 would give 108; a name that is not RAD followed by a number,
                    // DEFAULT among them, gives 0, which GetDeviceModel reads back as DEFAULT.
                    return name.StartsWith("RAD") && uint.TryParse(name.Substring(3), out number) ? 100 + number : 0;
            }
        }

        /// <summary>
        /// The family of a model, as the workspace groups ports and devices.
        /// </summary>
        public static FAMILY_TYPE GetFamilyType(DEVICE_MODEL model)
        {
            // Name prefixes are tested before the switch, so the order decides: a model whose name
            // starts with HAL, EXP, RAD, DR or AM takes that family whatever else it is, and
            // RAD16z and RAD26 land in RAD by prefix alone.
            string name = model.ToString();
            if (name.StartsWith("HAL")) return FAMILY_TYPE.HAL;
            if (name.StartsWith("EXP")) return FAMILY_TYPE.EXP;
            if (name.StartsWith("RAD")) return FAMILY_TYPE.RAD;
            // PAGER1 shares no prefix with the others, so it joins the DR family by an explicit
            // test here.
            if (name.StartsWith("DR") || name.StartsWith("AM") || model == DEVICE_MODEL.PAGER1) return FAMILY_TYPE.DR;
            // Only models that matched no prefix reach this switch; any other unlisted model,
            // DEFAULT included, gives FAMILY_TYPE.DEFAULT.
            switch (model)
            {
                case DEVICE_MODEL.LogicIn: return FAMILY_TYPE.LOGIC;
                case DEVICE_MODEL.RelayOut: return FAMILY_TYPE.RELAY;
                case DEVICE_MODEL.IR: return FAMILY_TYPE.IR;
                case DEVICE_MODEL.LogicOut: return FAMILY_TYPE.LOGICOUT;
                default: return FAMILY_TYPE.DEFAULT;
            }
        }
        #endregion

        #region Device control modes
        /// <summary>
        /// The mode of a device control (its type and SelectedModeIndex) as the designer names
        /// it; DISABLED for a device control without modes or a mode not named.
        /// </summary>
        public static DEVICE_CONTROL_MODE GetDeviceControlMode(DeviceControl deviceControl)
        {
            // A null control reads as DISABLED before any of its members is read.
            if (deviceControl == null)
            {
                return DEVICE_CONTROL_MODE.DISABLED;
            }
            // SelectedModeIndex matters only for the types tested against it below; DR1 and
            // RELAY_OUT ignore it.
            uint mode = deviceControl.SelectedModeIndex;
            switch (deviceControl.DeviceControlTypeID)
            {
                case DeviceControl.DR1:
                    return DEVICE_CONTROL_MODE.DR1_LEVEL;
                case DeviceControl.DR2:
                    // Only indexes 2 and 4 name a mode here; index 3 on a DR2, for example, gives
                    // DISABLED.
                    return mode == 2 ? DEVICE_CONTROL_MODE.DR2_SELECTOR : mode == 4 ? DEVICE_CONTROL_MODE.DR2_BOOLEAN_COMMAND_LIST : DEVICE_CONTROL_MODE.DISABLED;
                case DeviceControl.DR3:
                    // Indexes 3, 5 and 24 name a mode for a DR3; any other, 4 for one, gives
                    // DISABLED.
                    return mode == 3 ? DEVICE_CONTROL_MODE.DR3_LEVEL_AND_SELECTOR : mode == 5 ? DEVICE_CONTROL_MODE.DR3_LEVEL_AND_BOOLEAN_COMMAND_LIST
                        : mode == 24 ? DEVICE_CONTROL_MODE.DR3_LEVEL_LIST : DEVICE_CONTROL_MODE.DISABLED;
                case DeviceControl.LOGIC_IN:
                    // The logic input's modes: boolean, command (on the rising edge), two-way selector.
                    return mode == 0 ? DEVICE_CONTROL_MODE.HAL_LOGIC_BOOLEAN : mode == 1 ? DEVICE_CONTROL_MODE.HAL_LOGIC_COMMAND_POSITIVE_EDGE
                        : mode == 2 ? DEVICE_CONTROL_MODE.HAL_LOGIC_2_WAY_SELECTOR : DEVICE_CONTROL_MODE.DISABLED;
                case DeviceControl.RELAY_OUT:
                    return DEVICE_CONTROL_MODE.HAL_RELAY_ENABLED;
                default:
                    // Any other control type reads as DISABLED, whatever its mode index.
                    return DEVICE_CONTROL_MODE.DISABLED;
            }
        }
        #endregion
    }
}
