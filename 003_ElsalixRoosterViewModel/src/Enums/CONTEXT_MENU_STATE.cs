
/*
 * Context menu state: CUT or COPY; CUT is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTEXT_MENU_STATE
    {
        CUT,
        COPY
    }
}
