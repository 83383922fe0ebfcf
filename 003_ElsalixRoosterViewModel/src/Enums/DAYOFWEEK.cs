/*
 * Flag set of weekdays stored as a uint. SUNDAY | MONDAY | FRIDAY is 1 + 2 + 32 = 35, and NONE is
 * 0.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
    [Flags]
    public enum DAYOFWEEK : uint
    {
        NONE,
        SUNDAY = 0x1, //1
        MONDAY = 0x1 << 1, //2
        TUESDAY = 0x1 << 2, //4
        WEDNESDAY = 0x1 << 3, //8
        THURSDAY = 0x1 << 4, //16
        FRIDAY = 0x1 << 5, //32
        SATURDAY = 0x1 << 6, //64
    }
}
