
/*
 * Direction of a channel, with DEFAULT (0) for unset.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CHANNEL_DIRECTION
    {
        DEFAULT,
        INPUT,
        OUTPUT
    }
}
