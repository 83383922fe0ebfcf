/*
 * Automatic navigation styles for DR6: one button or tabs.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DR6_AUTO_NAVIGATION_TYPE
    {
        SINGLE_BUTTON,
        TABS
    }
}
