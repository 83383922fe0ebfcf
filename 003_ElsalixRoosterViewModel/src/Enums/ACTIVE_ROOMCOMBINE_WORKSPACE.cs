/*
 * Identifies the active room-combine workspace; numbering starts at 1, so zero names no member.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum ACTIVE_ROOMCOMBINE_WORKSPACE
    {
        LayoutAndControl = 1,
        RoomProcessors = 2,
    }
}
