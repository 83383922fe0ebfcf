
/*
 * Transmit channel state: unused or enabled, with Unknown (0) as default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DANTE_TX_CHANNEL_STATUS
    {
        Unknown,
        Unused,
        Enabled
    }
}
