namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// What a HAL found on the network is doing for this designer.
    /// </summary>
    public enum ConnectionStatusID
    {
        NotInUse,
        Connected,
        UpdatingFirmware,
        Rebooting
    }
}
