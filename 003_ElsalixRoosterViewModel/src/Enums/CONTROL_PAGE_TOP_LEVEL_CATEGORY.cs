/*
 * Top-level groups of control page items, with DEFAULT (0) for none.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTROL_PAGE_TOP_LEVEL_CATEGORY
    {
        DEFAULT,
        PAGES,
        CONTROLS,
        ELEMENTS
    }
}
