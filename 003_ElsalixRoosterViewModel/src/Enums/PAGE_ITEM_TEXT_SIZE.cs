/*
 * Text sizes ordered smallest to largest, EXTRA_SMALL (0) to EXTRA_HUGE (6).
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_TEXT_SIZE
    {
        EXTRA_SMALL,
        SMALL,
        MEDIUM,
        LARGE,
        EXTRA_LARGE,
        HUGE,
        EXTRA_HUGE
    }
}
