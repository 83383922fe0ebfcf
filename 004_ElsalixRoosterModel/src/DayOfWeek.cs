/*
 * Weekday bit flags, from Sunday in bit 0 to Saturday in bit 6, so any set of days combines with
 * OR.
 */
using System;

namespace Elsalix.Rooster.Model
{
    [Flags]
    public enum DayOfWeek
    {
        None = 0,
        Sunday = 1 << 0,
        Monday = 1 << 1,
        Tuesday = 1 << 2,
        Wednesday = 1 << 3,
        Thursday = 1 << 4,
        Friday = 1 << 5,
        Saturday = 1 << 6
    }
}
