namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// Where an IP address came from.
    /// </summary>
    public enum NETWORK_SOURCE
    {
        Static,
        AutomaticDHCP,
        AutomaticLinkLocal,
    }
}
