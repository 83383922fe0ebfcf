namespace Elsalix.Rooster.View.Enums
{
    /// <summary>
    /// A device's status as the workspace shows it; DEFAULT while no status is known.
    /// </summary>
    public enum DEVICE_STATUS_UI_LEVEL
    {
        DEFAULT,
        OK,
        WARNING,
        ERROR
    }
}
