namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// The position of a digital remote's fixed controls at the head of its control item list.
    /// </summary>
    public enum DR_CONTROLS_BY_ID
    {
        PAGE = 0,
        LINK = 1
    }
}
