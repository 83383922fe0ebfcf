
namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// Each trailing comment lists device models that use the connector. One model can appear under
    /// several members, for example HAL2. DEFAULT is 0.
    /// </summary>
    public enum CONNECTOR_TYPE
    {
        // Unknown
        DEFAULT,
        // HAL1x, RAD1, RAD3 & EXP0
        RCA_MONO_WITH_TRSMINI,
        // RAD2
        RCA_1_WITH_TRSMINI,
        // RAD2
        RCA_2_WITH_TRSMINI,
        // HAL2 & HAL3
        XLR_IN,
        // HAL2 & HAL3
        XLR_OUT,
        // RAD20
        EURO_IN,
        // RAD20
        EURO_OUT,
        // RAD14 & RAD15
        EURO_FIXED_BLACK,
        // RAD6
        TRS,
        // HAL2 & HAL3
        TRS_MINI,
        // HAL1x, HAL4
        USB_A,
        // HAL1x, HAL2, RAD27, AM2
        USB_B_ORANGE,
        // HAL3
        USB_B_BLACK,
        // Dante-enabled RAD devices & EXP2x/EXP3x
        RCA_MONO,
        // EXP1
        MICROPHONE
    }
}
