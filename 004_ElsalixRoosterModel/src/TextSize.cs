namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Text Size for a WebPageElement with text value.
    /// Size range from 8 to 32.
    /// </summary>
    public enum TextSize
    {
        /// <summary>
        /// Point size is 8 + 4 × value; for example, Large (3) is 20.
        /// </summary>
        ExtraSmall = 0, //8
        Small, //12
        Medium, //16
        Large, //20
        ExtraLarge, //24
        Grande, //28
        Venti //32
    }
}
