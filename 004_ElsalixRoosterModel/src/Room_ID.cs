/*
 * One bit per room, from A in bit 0 to L in bit 11, so any set of rooms fits in one value; for
 * example, ROOM_A | ROOM_C = 5.
 */
using System;

namespace Elsalix.Rooster.Model
{
    [Flags]
    public enum Room_ID
    {
        NONE = 0,
        ROOM_A = 1 << 0,
        ROOM_B = 1 << 1,
        ROOM_C = 1 << 2,
        ROOM_D = 1 << 3,
        ROOM_E = 1 << 4,
        ROOM_F = 1 << 5,
        ROOM_G = 1 << 6,
        ROOM_H = 1 << 7,
        ROOM_I = 1 << 8,
        ROOM_J = 1 << 9,
        ROOM_K = 1 << 10,
        ROOM_L = 1 << 11
    }
}
