/*
 * Lists the block alignment and even-spacing choices; DEFAULT is value zero.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BLOCK_ALIGNMENT
    {
        DEFAULT,
        LEFT,
        TOP,
        RIGHT,
        BOTTOM,
        HORZ_SPACING,
        VERT_SPACING
    }
}
