/*
 * Vertical text alignment for page items; TOP is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_TEXT_VERTICAL_ALIGNMENT
    {
        TOP,
        MIDDLE,
        BOTTOM
    }
}
