
/*
 * Device and port families, with DEFAULT (0) for none. The device families HAL, EXP, RAD and DR
 * come first, and the later families continue the same numbering, so ANLGINPUT12 is 16, right
 * after DANTE_OUTPUT at 15. Inserting a member before the end shifts every later value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FAMILY_TYPE
    {
        DEFAULT,
        HAL,
        EXP,
        RAD,
        DR,
        LOGIC,
        RELAY,
        IR,
        LOGICOUT,
        ANALOG_INPUT,
        ANALOG_OUTPUT,
        DIGITAL_INPUT,
        DIGITAL_OUTPUT,
        LINE_PLUS_INPUT,
        DANTE_INPUT,
        DANTE_OUTPUT,
        // Families the View's port group, port and title controls tell apart
        ANLGINPUT12,
        ANLGINPUT8,
        ANLGOUTPUT8,
        COMMERCIAL,
        DIGITAL_RADIO,
        DSP,
        HAL_INPUT,
        HAL_IO_IN,
        HAL_IO_OUT,
        HAL_LINE_IN,
        HAL_OUTPUT,
        LOGIC_INOUT,
        MIXER,
        MODE_1L,
        REMOTE,
        RESIDENTIAL,
        RoomProcessing,
        STGRAD,
        STGRDOUTPUT,
    }
}
