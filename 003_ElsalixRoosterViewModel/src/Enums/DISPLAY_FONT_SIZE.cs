/*
 * Font size choices for a display; SMALL is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DISPLAY_FONT_SIZE
    {
        SMALL,
        MEDIUM,
        LARGE
    }
}
