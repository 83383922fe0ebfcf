namespace Elsalix.Rooster.ViewModel.Enums
{
    using System;

    /// <summary>
    /// denotes the various attributes of a logical connector block (cross bar, 3x3 connector, bridge connector, etc)
    /// </summary>
    [Flags]
    public enum BLOCK_RENDERFLAGS
    {
        NORMAL = 1,                 // regular stand alone block
        HIDE_BLOCKNAME = 64,        // the name label is hidden
        SHOW_PAGE_STATION = 8,      // this block has non-default page properties
        SHOW_PAGE_ZONE = 16,        // this block has non-default page properties
        SHOW_PAGE_ZONE_EMERG = 32,	// this block has non-default page properties
    }
}
