namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// Values start at 0, unlike EVENT_RECURRENCE, so the numbers do not match across the two.
    /// </summary>
    public enum EVENT_RECURRENCE_TOP
    {
        WEEKLY,
        MONTHLY,
        INTERVAL,
        ONETIME,
        WHENTRIGGERED,
        // Recurrences of the event window's start and end section
        AMNS,
        PMNS,
        EXTERNAL_CONTROL,
    }
}
