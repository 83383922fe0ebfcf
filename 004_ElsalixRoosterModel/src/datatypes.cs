/*
 * Declares the model's plain data types: a struct holding four parameters per band, plus enums for
 * value kinds, week-of-month choices, operation progress and tapers.
 */
using System;
using System.Configuration.Internal;
using Elsalix;
using System.Data.SQLite;
using Ionic.Zip;

namespace Elsalix.Rooster.Model
{
    public struct peqBand
    {
        public PeripheralParameter frequency;
        public PeripheralParameter level;
        public PeripheralParameter bandwidth;
        public PeripheralParameter bypass;
    }
    public enum datatype
    {
        BOOL,
        INT,
        FLOAT,
        STRING
    }
    /// <summary>
    /// Each member is a distinct bit, so weeks can be combined: First | Third gives 5, and None is
    /// 0.
    /// </summary>
    [Flags]
    public enum WeekOfMonth
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 4,
        Forth = 8,
        Fifth = 16,
        Last = 32
    }

    internal enum operationStatus
    {
        NotNeeded,
        NotStarted,
        InProgress,
        Complete
    }

    public enum taper
    {
        /// <summary>
        /// Starting at 1 numbers the later members 2, 3 and onward, and leaves default(taper) as 0,
        /// which matches no member.
        /// </summary>
        LINEAR = 1,
        AUDIO25A,
        LOG,
        BANDWIDTH_SELECTION,
        DISCRETE_PLUS_RANGE,
        LINEAR_POSITIVE_RATIO,
        VARIABLE_RANGE,
        DSP_SAMPLE_TIME,
        FRAMES,
        COMMAND,
        PARENT_DEVICE_GAIN
    }
}
