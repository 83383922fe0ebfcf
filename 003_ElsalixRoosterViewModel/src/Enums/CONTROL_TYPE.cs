
namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// DEFAULT is 0, and the other six kinds take 1 to 6 in order.
    /// </summary>
    public enum CONTROL_TYPE
    {
        DEFAULT,
        BOOLEAN,
        COMMAND,
        LEVEL,
        SELECTOR,
        LABEL,
        LINE,
        // Types the View's web and hardware control converters tell apart
        BUTTON,
        JOG_WHEEL,
        CMD_LIST_2019,
        LST_SELECT_2019,
    }
}
