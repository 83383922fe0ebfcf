/*
 * Port types are numbered from RAD = 1 through ExpX = 4.
 */
namespace Elsalix.Rooster.Model
{
    public enum PortType
    {
        RAD = 1,
        DR,
        Exp,
        ExpX
    }
}
