namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enum defines the result of a manual enumeration of a host device using it's HOSTNAME string parameter.
    /// </summary>
    public enum ManualAddResult
    {
        /// <summary>
        /// HostAdded is 0, so an unset result reads as success.
        /// </summary>
        HostAdded = 0,
        HostNotFound = 1,
        Duplicate = 2,
        UnsupportedModel = 3,
        InSearch = 4
    }
}
