/*
 * Splits control pages into user and system pages; USER_PAGES is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTROL_PAGE_CATEGORY
    {
        USER_PAGES,
        SYSTEM_PAGES
    }
}
