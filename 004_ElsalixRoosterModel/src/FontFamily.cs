namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enumeration to set a font family to a web page element. Support two font family for now.
    /// </summary>
    public enum FontFamily
    {
        /// <summary>Unspecified</summary>
        Unspecified = -1,
        /// <summary>Times New Roman</summary>
        Times = 0,
        /// <summary>Arial</summary>
        Arial = 1
    }
}
