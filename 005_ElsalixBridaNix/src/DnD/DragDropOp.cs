using System;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// What a drag does with its data; the values are those of WPF's DragDropEffects.
    /// </summary>
    [Flags]
    public enum DragDropOp
    {
        None = 0,
        Copy = 1,
        Move = 2,
        MOVE = Move,
        Link = 4
    }
}
