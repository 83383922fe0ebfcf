/*
 * Bit flags for building messages; Normal is zero, meaning no flag set.
 */
using System;

namespace Elsalix.Rooster.Comm
{
    [Flags]
    internal enum MessageBuilderFlags
    {
        Normal = 0,
        ReloadPCOps = 1
    }
}
