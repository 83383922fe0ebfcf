namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The group of property windows a window belongs to; windows of one family replace each other.
    /// </summary>
    public enum WINDOW_FAMILY
    {
        DEFAULT,
    }
}
