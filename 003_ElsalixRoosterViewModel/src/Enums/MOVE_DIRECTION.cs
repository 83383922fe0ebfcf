/*
 * Compass move directions, with NONE (0) for no move.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum MOVE_DIRECTION
    {
        NONE,
        NORTH,
        EAST,
        SOUTH,
        WEST
    }
}
