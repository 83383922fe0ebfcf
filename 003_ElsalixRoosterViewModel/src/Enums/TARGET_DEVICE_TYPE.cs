namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// Whether a control page target is a predefined device or a custom size.
    /// </summary>
    public enum TARGET_DEVICE_TYPE
    {
        PREDEFINED,
        CUSTOM,
    }
}
