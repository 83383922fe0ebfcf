/*
 * Device families are numbered from RAD = 1, so zero matches no member.
 */
namespace Elsalix.Rooster.Model
{
    public enum DeviceFamily
    {
        RAD = 1,
        DR,
        Expansion,
        Host,
        ExpansionX,
    }
}
