/*
 * Identifies the active workspace; numbering starts at 1, so zero names no member.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum ACTIVE_WORKSPACE
    {
        Hardware = 1,
        Processing = 2,
    }
}
