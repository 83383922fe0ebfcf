/*
 * Orientation of a level control; VERTICAL is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum LEVEL_CONTROL_ORIENTATION
    {
        VERTICAL,
        HORIZONTAL
    }
}
