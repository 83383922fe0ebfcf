/*
 * Line styles for a display, with NONE (0) for no line.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DISPLAY_LINE_STYLE
    {
        NONE,
        SINGLE,
        DOUBLE,
        THICK
    }
}
