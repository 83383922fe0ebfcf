/*
 * Amp status, input selection and display element flags for the RAD26.
 */
using System;

namespace Elsalix.Rooster.Model
{
    public enum RAD26AmpStatus
    {
        None = 0,
        DCOffset,
        OverCurrent,
        OverTemp
    }

    public enum RAD26InputSelect
    {
        LinePlus = 0,
        Aux = 1
    }

    [Flags]
    enum RAD26ElementBits
    {
        None = 0,
        ShowHeader = 1 << 0,
        ShowLevel = 1 << 1,
        BackgroundUseTheme  = 1 << 2,
        ItemBackgroundUseTheme = 1 << 3,
        ItemForegroundUseTheme = 1 << 4,
        SelItemForegroundUseTheme = 1 << 5,
        SnapLevel = 1 << 6,
        /// <summary>
        /// Dummy sets all 16 low bits, so it covers every flag above as well as the unused bits 7
        /// to 15.
        /// </summary>
        Dummy = 0xffff
    }
}
