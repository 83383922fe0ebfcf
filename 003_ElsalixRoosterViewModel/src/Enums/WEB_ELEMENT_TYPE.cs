/*
 * Four web element kinds: workspace label, two separators, logout button.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_ELEMENT_TYPE
        {
        WORKSPACELABEL,
        HORIZONTAL_SEPARATOR,
        VERTICAL_SEPARATOR,
        LOGOUT_BUTTON,
        }
    }
