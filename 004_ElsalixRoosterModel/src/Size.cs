namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum PartNumber in Radial, which is used to encapsulate the size enum in the part number.
    /// </summary>
    public enum Size
    {
        /// <summary>
        /// Values 0 to 3 are encoded in the part number, so they must stay fixed.
        /// </summary>
        Small = 0,
        Medium,
        Large,
        ExtraLarge
    }
}
