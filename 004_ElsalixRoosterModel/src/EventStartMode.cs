namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum is used when scheduling an event. It describes the start time selection that the
    /// the user has selected.
    /// </summary>
    public enum EventStartMode
    {
        /// <summary>
        /// StartAt is 0, so it is the value of an unset field.
        /// </summary>
        StartAt,
        StartOn
    }
}
