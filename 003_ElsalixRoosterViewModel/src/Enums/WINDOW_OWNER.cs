namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The workspace that opens a property window.
    /// </summary>
    public enum WINDOW_OWNER
    {
        HARDWARE,
        PROCESSING,
    }
}
