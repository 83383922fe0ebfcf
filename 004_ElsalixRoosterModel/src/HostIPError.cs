/*
 * Failures when changing a host's static IP or DHCP setting, numbered 0 to 3.
 */
namespace Elsalix.Rooster.Model
{
    public enum HostIPError
    {
        FailedToAddStaticIP = 0,
        FailedToDeleteStaticIP = 1,
        FailedToEnableDHCP = 2,
        FailedToDisableDHCP = 3
    }
}
