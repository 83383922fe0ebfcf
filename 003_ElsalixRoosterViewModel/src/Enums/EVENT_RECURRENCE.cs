/*
 * Recurrence kinds, numbered 1 to 6, so 0 is not a named value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum EVENT_RECURRENCE
    {
        WEEKLY = 1,
        MONTHLY_BYWEEK = 2,
        MONTHLY_BYDAY = 3,
        INTERVAL = 4,
        ONETIME = 5,
        WHENTRIGGERED = 6
    }
}
