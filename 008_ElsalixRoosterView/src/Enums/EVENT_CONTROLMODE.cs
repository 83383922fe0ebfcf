namespace Elsalix.Rooster.View.Enums
{
    /// <summary>
    /// How an event is started: by its own schedule, or by an external control (which hides the start items).
    /// </summary>
    public enum EVENT_CONTROLMODE
    {
        SCHEDULED,
        EXTERNAL_CONTROL
    }
}
