
/*
 * Mute state; Default is 0, neither muted nor unmuted.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum MUTE_STATE
    {
        Default,
        Muted,
        Unmuted
    }
}
