using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Enumeration of possible paging station status values.
    /// </summary>
    [Flags]
    public enum PagingStationStatus
    {
        /// <summary>
        /// Flags, so several states combine; for example, Busy | Talk is 20.
        /// </summary>
        None = 0,
        Ready = 1,
        Caution = 2,
        Busy = 4,
        PTTRequest = 8,
        Talk = 16
    }
}
