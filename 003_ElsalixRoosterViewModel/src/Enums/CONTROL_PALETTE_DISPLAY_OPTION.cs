/*
 * Control palette filter: all controls, only unused ones, or only those in use.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTROL_PALETTE_DISPLAY_OPTION
    {
        ALL_CONTROLS,
        UNUSED_CONTROLS,
        CONTROLS_IN_USE
    }
}
