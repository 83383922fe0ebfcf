
/*
 * Whether a control takes part and is active; DEFAULT is 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTROL_STATE
    {
        DEFAULT,
        NOT_PARTICIPATING,
        PARTICIPATING_NOTACTIVE,
        PARTICIPATING_ACTIVE
    }
}
