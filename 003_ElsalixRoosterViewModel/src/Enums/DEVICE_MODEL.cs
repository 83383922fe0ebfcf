
/*
 * Every device model the view model recognizes, with DEFAULT (0) for none. Values are positional.
 * HAL1x is 8, after EXP0 and EXP1, while HAL1 to HAL4 are 1 to 5, so a model's family cannot be
 * read from a number range.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DEVICE_MODEL
    {
        DEFAULT,
        HAL1,
        HAL2,
        HAL3,
        HAL3s,
        HAL4,
        EXP0,
        EXP1,
        HAL1x,
        EXP0x,
        EXP1x,
        EXP2x,
        EXP3x,
        EXP5x,
        EXP7x,
        RAD1,
        RAD2,
        RAD3,
        RAD4,
        RAD5,
        RAD6,
        RAD7,
        RAD8,
        RAD9,
        RAD11,
        RAD12,
        RAD14,
        RAD15,
        RAD16,
        RAD16z,
        RAD17,
        RAD18,
        RAD23,
        RAD24,
        RAD26,
        RAD27,
        AM1,
        AM2,
        PAGER1,
        DR1,
        DR2,
        DR3,
        DR4,
        DR5,
        DR6,
        LogicIn,
        RelayOut,
        IR,
        LogicOut
    }
}
