/*
 * Kinds of web page item: the page, four control types, page links, web elements, error text,
 * access code entry and login button.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_PAGE_ITEM_TYPE
        {
        WEB_PAGE,

        LEVEL_CONTROL,
        TOGGLE_CONTROL,
        SELECTOR_CONTROL,
        COMMAND_CONTROL,

        PAGE_LINK,

        WORKSPACELABEL_WEB_ELEMENT,
        HORIZONTAL_SEPARATOR_WEB_ELEMENT,
        VERTICAL_SEPARATOR_WEB_ELEMENT,
        LOGOUT_BUTTON_WEB_ELEMENT,
        IMAGE_WEB_ELEMENT,

        ERROR_TEXT,
        ACCESS_CODE_ENTRY,
        LOGIN_BUTTON,
        }
    }
