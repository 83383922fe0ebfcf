
/*
 * Filter kinds: NONE (0), FIRST, LR, BW and BES.
 */
namespace Elsalix.Rooster.ViewModel.Enums 
{
    public enum FILTER_TYPE
    {
        NONE,
        FIRST,
        LR,
        BW,
        BES
    }
}
