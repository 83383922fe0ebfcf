/*
 * Horizontal alignment uses the low bits and vertical alignment uses bits 4 and 5; both Left and
 * Top are zero.
 */
using System;

namespace Elsalix.Rooster.Model
{
    [Flags]
    enum LabelTextAlignBits
    {
        Left = 0,
        Right = 1,
        Center = 2,

        Top = 0 << 4,
        Bottom = 1 << 4,
        Middle = 1 << 5
    }
}
