/*
 * Combines a device family and a status level into one UI state value. value[0] is read as the
 * family and value[1] as the level, so the bindings must be supplied in that order. DR, EXP, HAL
 * and RAD split into ERROR, WARNING and OK states by level. The other handled families map to one
 * fixed OK state whatever the level, and unhandled families return DEFAULT.
 */
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using System;
using System.Globalization;


namespace Elsalix.Rooster.View.Converters {
    /// <summary>
    /// Input: DEVICE_STATUS_UI_LEVEL, FAMILY_TYPE
    /// Output: DEVICE_FAMILY_STATUS_UI_STATE
    /// </summary>
    class DeviceStatusAndFamilyUiStateConverter : MultiValueConverterBase<DeviceStatusAndFamilyUiStateConverter> {

        public DeviceStatusAndFamilyUiStateConverter() {
            this.ValidateValues = false;
        }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture) {
            // This stays DEFAULT for any family without a case below, FAMILY_TYPE.DEFAULT
            // included.
            DEVICE_FAMILY_STATUS_UI_STATE uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.DEFAULT;
            // Unset bindings fall back to the DEFAULT members, and at least two values must be
            // supplied or the indexing throws.
            var familyType = ((FAMILY_TYPE)(value[0] != System.Windows.DependencyProperty.UnsetValue ? value[0] : FAMILY_TYPE.DEFAULT));
            var dUILevel = ((DEVICE_STATUS_UI_LEVEL)(value[1] != System.Windows.DependencyProperty.UnsetValue ? value[1] : DEVICE_STATUS_UI_LEVEL.DEFAULT));

            // ANALOG_INPUT, ANLGINPUT12 and ANLGINPUT8 all give ANALOG_INPUT_OK, and ANALOG_OUTPUT
            // and ANLGOUTPUT8 both give ANALOG_OUTPUT_OK, whatever the level.
            switch (familyType) {
                case FAMILY_TYPE.ANALOG_INPUT:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_INPUT_OK;
                    break;
                case FAMILY_TYPE.ANLGINPUT12:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_INPUT_OK;
                    break;
                case FAMILY_TYPE.ANLGINPUT8:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_INPUT_OK;
                    break;
                case FAMILY_TYPE.ANALOG_OUTPUT:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_OUTPUT_OK;
                    break;
                case FAMILY_TYPE.ANLGOUTPUT8:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.ANALOG_OUTPUT_OK;
                    break;
                // ERROR is checked first, then WARNING, and any other level, DEFAULT included,
                // counts as OK. Example: DR with WARNING gives DR_WARNING, and DR with DEFAULT
                // gives DR_OK.
                case FAMILY_TYPE.DR:
                    if (dUILevel == DEVICE_STATUS_UI_LEVEL.ERROR)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.DR_ERROR;
                    else if (dUILevel == DEVICE_STATUS_UI_LEVEL.WARNING)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.DR_WARNING;
                    else
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.DR_OK;
                    break;
                // EXP uses the same three-way split, giving EXP_ERROR, EXP_WARNING or EXP_OK.
                case FAMILY_TYPE.EXP:
                    if (dUILevel == DEVICE_STATUS_UI_LEVEL.ERROR)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.EXP_ERROR;
                    else if (dUILevel == DEVICE_STATUS_UI_LEVEL.WARNING)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.EXP_WARNING;
                    else
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.EXP_OK;
                    break;
                // HAL uses the same three-way split, giving HAL_ERROR, HAL_WARNING or HAL_OK.
                case FAMILY_TYPE.HAL:
                    if (dUILevel == DEVICE_STATUS_UI_LEVEL.ERROR)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.HAL_ERROR;
                    else if (dUILevel == DEVICE_STATUS_UI_LEVEL.WARNING)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.HAL_WARNING;
                    else
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.HAL_OK;
                    break;
                // LOGIC, RELAY, STGRAD and STGRDOUTPUT ignore the level. STGRAD maps to IR_OK and
                // STGRDOUTPUT to LOGICOUT_OK, names that differ from their family names.
                case FAMILY_TYPE.LOGIC:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.LOGIC_OK;
                    break;
                // RAD uses the same three-way split, giving RAD_ERROR, RAD_WARNING or RAD_OK.
                case FAMILY_TYPE.RAD:
                    if (dUILevel == DEVICE_STATUS_UI_LEVEL.ERROR)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.RAD_ERROR;
                    else if (dUILevel == DEVICE_STATUS_UI_LEVEL.WARNING)
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.RAD_WARNING;
                    else
                        uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.RAD_OK;
                    break;
                case FAMILY_TYPE.RELAY:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.RELAY_OK;
                    break;
                case FAMILY_TYPE.STGRAD:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.IR_OK;
                    break;
                case FAMILY_TYPE.STGRDOUTPUT:
                    uIStatus = DEVICE_FAMILY_STATUS_UI_STATE.LOGICOUT_OK;
                    break;
            }

            // The result is the boxed enum value itself, with no conversion toward targetType.
            return uIStatus;
        }
    }
}
