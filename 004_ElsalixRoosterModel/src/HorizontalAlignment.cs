/*
 * Horizontal alignment values start at 1, so 0 matches no member.
 */
namespace Elsalix.Rooster.Model
{
    public enum HorizontalAlignment
    {
        Left = 1,
        Center = 2,
        Right = 3
    }
}
