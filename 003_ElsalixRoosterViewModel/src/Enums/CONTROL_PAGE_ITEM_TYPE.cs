/*
 * Kinds of control page item: the page itself, level, toggle, selector and command controls, page
 * links, layout and login elements, error text and access code entry.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTROL_PAGE_ITEM_TYPE
    {
        CONTROL_PAGE,
        LEVEL_CONTROL,
        TOGGLE_CONTROL,
        SELECTOR_CONTROL,
        COMMAND_CONTROL,
        PAGE_LINK,
        IMAGE_ELEMENT,
        WORKSPACELABEL_ELEMENT,
        HORIZONTAL_SEPARATOR_ELEMENT,
        VERTICAL_SEPARATOR_ELEMENT,
        NAVIGATION_PANEL_ELEMENT,
        LOGOUT_BUTTON_ELEMENT,
        LOGIN_PAGE_BUTTON_ELEMENT,
        LOGIN_BUTTON_ELEMENT,
        ERROR_TEXT,
        ACCESS_CODE_ENTRY
    }
}
