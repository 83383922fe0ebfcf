
/*
 * Each filter kind and slope as a single value. OFF is 0, FIRST_ORDER is 1, LR_12 to LR_48 are 2
 * to 5, BW_12 to BW_48 are 6 to 12, and BES_12 to BES_48 are 13 to 19.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FILTER_TYPE_ORDER
    {
        OFF,
        FIRST_ORDER, 
        LR_12, // 12 dB/oct
        LR_24, 
        LR_36,
        LR_48,
        BW_12,
        BW_18,
        BW_24,
        BW_30,
        BW_36,
        BW_42,
        BW_48,
        BES_12,
        BES_18,
        BES_24,
        BES_30,
        BES_36,
        BES_42,
        BES_48
    }
}
