/*
 * Display scale ratios; One_To_Two is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DISPLAY_SCALE
    {
        One_To_Two,
        One_To_OneFive,
        One_To_One
    }
}
