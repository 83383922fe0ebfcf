/*
 * Font families; UNSPECIFIED is -1, so TIMES is 0 and the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FONT_FAMILY
    {
        UNSPECIFIED = -1,
        TIMES,
        ARIAL
    }
}
