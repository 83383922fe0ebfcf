/*
 * Three states a Dante transmit channel can report, with Unknown as zero.
 */
namespace Elsalix.Rooster.Model
{
    public enum DanteTxChannelStatus
    {
        Unknown = 0,
        Unused = 1,
        Enabled = 2,
    }
}
