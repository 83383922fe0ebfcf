/*
 * Records whether a block is in its default state, muted or bypassed.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BLOCK_STATE
    {
        DEFAULT,
        MUTED,
        BYPASSED
    }
}
