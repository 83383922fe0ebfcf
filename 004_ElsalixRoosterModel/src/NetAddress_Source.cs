namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enum which describes how a network interface's IP address is to be determined.
    /// </summary>
    public enum NetAddress_Source
    {
        /// <summary>
        /// LinkLocal is 0, so an unset source means link-local addressing.
        /// </summary>
        LinkLocal = 0,
        DHCP = 1,
        Static = 2
    }
}
