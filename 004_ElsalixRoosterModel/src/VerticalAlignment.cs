namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enumeration to set vertical align in a web page element. 
    /// </summary>
    public enum VerticalAlignment
    {
        /// <summary> Align to the top. </summary>
        Top = 1,
        /// <summary> Align to the middle. </summary>
        Middle = 2,
        /// <summary> Align to the bottom. </summary>
        Bottom = 3
    }
}
