namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum MOVE_TYPE
    {
        /// <summary>
        /// DEFAULT is 0, and LINE through END take 1 to 4.
        /// </summary>
        DEFAULT,
        LINE,
        PAGE,
        HOME,
        END,
        /// <summary>
        /// A scroll button's nudge (a line's step).
        /// </summary>
        BUTTON_NUGDE
    }
}
