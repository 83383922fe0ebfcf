namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enumeration of the possible Themes for the Web Manager Pages.
    /// </summary>
    public enum Theme
    {
        /// <summary>
        /// Light is 0, so it is the value of an unset field.
        /// </summary>
        Light = 0,
        Dark = 1,
        Blue = 2,
        Green = 3,
        Red = 4,
        Yellow = 5,
    }
}
