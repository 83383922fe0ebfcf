/*
 * Size choices for a page item, SMALL (0) to EXTRA_LARGE (3).
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_SIZE
    {
        SMALL,
        MEDIUM,
        LARGE,
        EXTRA_LARGE,
    }
}
