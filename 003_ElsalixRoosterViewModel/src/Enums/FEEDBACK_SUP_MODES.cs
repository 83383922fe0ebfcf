
/*
 * Choice between NORMAL (0), the default, and AUTO.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum FEEDBACK_SUP_MODES
    {
        NORMAL,
        AUTO
    }
}
