
/*
 * Kinds of device control group; LOGIC_IN is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DEVICE_CONTROL_GROUP
    {
        LOGIC_IN,
        LOGIC_OUT,
        ANALOG_CONTROL_IN,
        IR_REMOTES,
        LCD_CONTROLS,
        LOGIC_IN_PLUG
    }
}
