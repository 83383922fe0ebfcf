namespace Elsalix.Rooster.View.Enums
{
    /// <summary>
    /// A device's family and status together: each value names the visual state that shows it.
    /// </summary>
    public enum DEVICE_FAMILY_STATUS_UI_STATE
    {
        DEFAULT,
        HAL_OK,
        HAL_WARNING,
        HAL_ERROR,
        EXP_OK,
        EXP_WARNING,
        EXP_ERROR,
        RAD_OK,
        RAD_WARNING,
        RAD_ERROR,
        DR_OK,
        DR_WARNING,
        DR_ERROR,
        ANALOG_INPUT_OK,
        ANALOG_OUTPUT_OK,
        LOGIC_OK,
        RELAY_OK,
        IR_OK,
        LOGICOUT_OK
    }
}
