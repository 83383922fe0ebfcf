namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The size for web element's barder.
    /// </summary>
    public enum LineStyle
    {
        /// <summary>no bordering line</summary>
        None,
        /// <summary>single line</summary>
        Single,
        /// <summary>Double line</summary>
        Double,
        /// <summary>Thick single line.</summary>
        Thick
    }
}
