/*
 * Input modes Line (0) to CondenserMic (3), followed by direction values starting at INPUT_ONLY
 * (4).
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum INPUTPLUSPLUS_MODE
    {
        Line,
        LinePlus,
        DynamicMic,
        CondenserMic,
        // A line++ connector's direction (LinePlusPlusToMode)
        INPUT_ONLY,
        INPUT_OUTPUT,
        OUTPUT_ONLY,
        DISABLE,
    }
}
