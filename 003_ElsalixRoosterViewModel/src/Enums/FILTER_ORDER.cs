
/*
 * Filter orders with NONE at 0, so each member's value equals its order; for example, FOURTH_24 is
 * 4.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FILTER_ORDER
    {
        NONE,
        FIRST_6,
        SECOND_12,
        THIRD_18,
        FOURTH_24,
        FIFTH_30,
        SIXTH_36,
        SEVENTH_42,
        EIGHTH_48
    }
}
