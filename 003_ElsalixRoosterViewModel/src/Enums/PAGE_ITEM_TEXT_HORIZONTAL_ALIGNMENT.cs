/*
 * Horizontal text alignment for page items; LEFT is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_TEXT_HORIZONTAL_ALIGNMENT
    {
        LEFT,
        CENTER,
        RIGHT
    }
}
