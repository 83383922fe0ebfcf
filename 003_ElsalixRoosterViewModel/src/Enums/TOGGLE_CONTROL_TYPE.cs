namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// How a toggle control is drawn.
    /// </summary>
    public enum TOGGLE_CONTROL_TYPE
    {
        BUTTON,
        CHECK,
        SWITCH,
        STATUS,
    }
}
