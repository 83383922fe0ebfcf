/*
 * Selector kinds: OneOf is 1 and Binary is implicitly 2.
 */
namespace Elsalix.Rooster.Model
{
    public enum SelectorType
    {
        OneOf = 1,
        Binary
    }
}
