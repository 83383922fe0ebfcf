/*
 * Label style flags in bits 0 to 4; combine any of them with OR, and None means no flag is set.
 */
using System;

namespace Elsalix.Rooster.Model
{
    [Flags]
    enum LabelTextStyleBits
    {
        None = 0,
        Bold = 1 << 0,
        Italic = 1 << 1,
        Underline = 1 << 2,
        ShowBackground = 1 << 3,
        ShowBorder = 1 << 4
    }
}
