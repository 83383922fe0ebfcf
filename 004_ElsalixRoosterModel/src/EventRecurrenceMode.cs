namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum is used when managing a scheduled event. It describes the recurrence
    /// pattern that the user has selected.
    /// </summary>
    public enum EventRecurrenceMode
    {
        /// <summary>
        /// Starts at 1, so 0 is not a defined mode and an unset field holds none.
        /// </summary>
        Weekly = 1,
        MonthlyByWeek = 2,
        MonthlyByDay = 3,
        Interval = 4,
        Once = 5,
        Trigger = 6
    }
}
