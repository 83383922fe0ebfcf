namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// What a configuration load was started by.
    /// </summary>
    public enum LOAD_TYPE
    {
        OPEN,
        NEW,
        LOAD,
        APPLY,
        DEVICE_ADDED,
        DISCONNECT,
    }
}
