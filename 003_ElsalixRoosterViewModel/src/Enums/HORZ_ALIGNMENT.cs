
/*
 * DEFAULT is last, at 3, so 0 is LEFT, not DEFAULT.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum HORZ_ALIGNMENT
    {
        LEFT,
        CENTER,
        RIGHT,
        DEFAULT

    }
}
