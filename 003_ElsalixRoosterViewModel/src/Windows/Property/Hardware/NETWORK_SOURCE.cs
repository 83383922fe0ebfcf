namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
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
