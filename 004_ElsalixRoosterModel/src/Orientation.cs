/*
 * Layout orientation: 1 is horizontal and 2 is vertical, so 0 matches no member.
 */
namespace Elsalix.Rooster.Model
{
    public enum Orientation
    {
        Horizontal = 1,
        Vertical = 2
    }
}
