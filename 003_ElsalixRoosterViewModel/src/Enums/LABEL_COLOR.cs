/*
 * Label colors; White is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum LABEL_COLOR
    {
        White,
        Black,
        Ivory
    }
}
