namespace Elsalix.ElsalixFrame.FrameTypes
{
    /// <summary>
    /// The size of a web page element.
    /// </summary>
    public enum Size
    {
        Small,
        Medium,
        Large,
        ExtraLarge
    }
}
