namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The state of a HAL's DHCP client; the values are those of the hostcontrol DHCPStatus.State.
    /// </summary>
    public enum DHCPStatus
    {
        Unknown = 0,
        Disabled = 1,
        Requesting = 2,
        Bound = 3,
        Failed = 4
    }
}
