using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum defines all the months that can be referenced inside of the configurations
    /// values that schedule an event. The value NONE is a reserved word to describe the absence
    /// of a month and is never written to configuration.
    /// </summary>
    [Flags]
    public enum Month
    {
        /// <summary>
        /// None is 0 and is never written to configuration, so a stored schedule carries at least
        /// one month bit.
        /// </summary>
        None        = 0     << 0,
        January     = 1     << 0,
        February    = 1     << 1,
        March       = 1     << 2,
        April       = 1     << 3,
        May         = 1     << 4,
        June        = 1     << 5,
        July        = 1     << 6,
        August      = 1     << 7,
        September   = 1     << 8,
        October     = 1     << 9,
        November    = 1     << 10,
        /// <summary>
        /// December is bit 11, so a mask of all twelve months is 0xFFF (4095).
        /// </summary>
        December    = 1     << 11
    }
}
