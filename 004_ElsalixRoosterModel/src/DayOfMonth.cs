using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum defines all the days that can be referenced inside of the configurations
    /// values that schedule an event. 
    /// 
    /// As with the Month enum, the value NONE is a reserved word to describe the absence of a 
    /// day in the month and is never written to configuration.
    /// </summary>
    [Flags]
    public enum DayOfMonth : uint
    {
        /// <summary>
        /// None is 0, so HasFlag(None) is always true; test for no days by comparing with None.
        /// </summary>
        None = 0 << 0,
        D_1 = 1 << 0,
        D_2 = 1 << 1,
        D_3 = 1 << 2,
        D_4 = 1 << 3,
        D_5 = 1 << 4,
        D_6 = 1 << 5,
        D_7 = 1 << 6,
        D_8 = 1 << 7,
        D_9 = 1 << 8,
        D_10 = 1 << 9,
        D_11 = 1 << 10,
        D_12 = 1 << 11,
        D_13 = 1 << 12,
        D_14 = 1 << 13,
        D_15 = 1 << 14,
        D_16 = 1 << 15,
        D_17 = 1 << 16,
        D_18 = 1 << 17,
        D_19 = 1 << 18,
        D_20 = 1 << 19,
        D_21 = 1 << 20,
        D_22 = 1 << 21,
        D_23 = 1 << 22,
        D_24 = 1 << 23,
        D_25 = 1 << 24,
        D_26 = 1 << 25,
        D_27 = 1 << 26,
        D_28 = 1 << 27,
        D_29 = 1 << 28,
        D_30 = 1 << 29,
        D_31 = 1 << 30,
        /// <summary>
        /// The 1U suffix is required because 1 &lt;&lt; 31 as an int constant is negative and
        /// cannot be a member of this uint enum; D_32 uses the top bit.
        /// </summary>
        D_32 = 1U << 31
    }
}
