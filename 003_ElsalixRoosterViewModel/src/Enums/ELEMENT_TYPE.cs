/*
 * Kinds of page element, from WORKSPACELABEL at 0 to IMAGE at 6.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum ELEMENT_TYPE
    {
        WORKSPACELABEL,
        HORIZONTAL_SEPARATOR,
        VERTICAL_SEPARATOR,
        NAVIGATION_PANEL,
        LOGIN_PAGE_BUTTON,
        LOGOUT_BUTTON,
        IMAGE
    }
}
