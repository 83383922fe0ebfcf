
/*
 * Modes a device control can run in, from DISABLED (0) through the DR1, DR2 and DR3 modes and the
 * HAL logic and relay modes, then further modes. Numbering continues past HAL_RELAY_ENABLED, which
 * is 11, so AVL is 12.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DEVICE_CONTROL_MODE
    {
        DISABLED,
        DR1_LEVEL,
        DR2_SELECTOR,
        DR2_BOOLEAN_COMMAND_LIST,
        DR3_LEVEL_AND_SELECTOR,
        DR3_LEVEL_AND_BOOLEAN_COMMAND_LIST,
        DR3_LEVEL_LIST,
        HAL_LOGIC_COMMAND_POSITIVE_EDGE,
        HAL_LOGIC_COMMAND_NEGATIVE_EDGE,
        HAL_LOGIC_BOOLEAN,
        HAL_LOGIC_2_WAY_SELECTOR,
        HAL_RELAY_ENABLED,
        // Modes the View's control windows and display label converter tell apart
        AVL,
        VolumeTone,
        VolumeTone_TwinFader,
        Mixing_TwinFader,
        Mixing_BalanceFader,
        INCREMENT_DECREMENT,
    }
}
