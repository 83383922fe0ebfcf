/*
 * Selects first- or second-order all-pass filtering, stored as 0 and 1.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum ALLPASS_ORDER
    {
        FIRST = 0,

        SECOND = 1
    }
}
