
namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Describes the supported web control element text size.
    /// </summary>
    public enum WEB_ELEMENT_TEXT_SIZE
    {
        /// <summary>
        /// Selects the extra small sized text.
        /// </summary>
        EXTRA_SMALL,
        /// <summary>
        /// Selects the small sized text.
        /// </summary>
        SMALL,
        /// <summary> 
        /// Selects the medium sized text.
        /// </summary>
        MEDIUM,
        /// <summary>
        /// Selects the large sized text.
        /// </summary>
        LARGE,
        /// <summary>
        /// Selects the extra large sized text.
        /// </summary>
        EXTRA_LARGE,
        /// <summary>
        /// Selects the grande sized text size
        /// </summary>
        GRANDE,
    }
}
