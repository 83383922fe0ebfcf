namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The themes of a device's control pages, in the order of the Model's Theme (LIGHT is 0).
    /// </summary>
    public enum PAGE_THEME
    {
        LIGHT = 0,
        DARK,
        BLUE,
        GREEN,
        RED,
        YELLOW,
    }
}
