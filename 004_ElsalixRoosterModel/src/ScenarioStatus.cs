namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enumeration of possible scenario status values.
    /// </summary>
    public enum ScenarioStatus
    {
        /// <summary>
        /// Same values as the first four PagingStationStatus members, but this enum is not marked
        /// Flags.
        /// </summary>
        None = 0,
        Ready = 1,
        Caution = 2,
        Busy = 4
    }
}
