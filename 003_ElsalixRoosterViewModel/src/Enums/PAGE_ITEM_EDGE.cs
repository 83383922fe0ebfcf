/*
 * Edges of a page item, plus CORNER; LEFT is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_EDGE
    {
        LEFT,
        TOP,
        RIGHT,
        BOTTOM,
        CORNER,
    }
}
