/*
 * Flag set of months, one bit each, from JANUARY (1) to DECEMBER (2048), with NONE at 0. A full
 * year is 4095, and JUNE | DECEMBER is 32 + 2048 = 2080.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
    [Flags]
    public enum MONTHOFYEAR
    {
        NONE,
        JANUARY = 0x1 << 0,         //1
        FEBRUARY = 0x1 << 1,        //2
        MARCH = 0x1 << 2,           //4
        APRIL = 0x1 << 3,           //8
        MAY = 0x1 << 4,             //16
        JUNE = 0x1 << 5,            //32
        JULY = 0x1 << 6,            //64
        AUGUST = 0x1 << 7,          //128
        SEPTEMBER = 0x1 << 8,       //256
        OCTOBER = 0x1 << 9,         //512
        NOVEMBER = 0x1 << 10,       //1024
        DECEMBER = 0x1 << 11,       //2048
    }
}
