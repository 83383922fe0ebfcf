
/*
 * Selects a LOW or HIGH cut; LOW is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CUT_TYPE
    {
        LOW,
        HIGH
    }
}
