
/*
 * Video frame rates; NTSC_23976 is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FRAME_RATES
    {
        NTSC_23976,
        NTSC_24,
        PAL_25,
        NTSC_2997,
        PAL_50,
        NTSC_5994,
        NTSC_60
    }
}
