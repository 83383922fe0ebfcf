/*
 * Groups blocks into palette categories; DEFAULT is zero, so an unset value falls into it.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BLOCK_CATEGORY
    {
        DEFAULT,
        INPUT,
        OUTPUT,
        INPUTOUTPUT,
        DYNAMICS,
        FILTERS,
        MISC,
        MIXERS,
        PAGING_ROOM_COMBINE,
        CONFERENCING,
        SELECTORS,
        LABELS,
        WIRES,
    }
}
