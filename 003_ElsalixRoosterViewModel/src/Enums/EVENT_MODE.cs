/*
 * Combinations of recurrence and end, numbered from 1. No member is 0, so default(EVENT_MODE) is
 * an unnamed value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum EVENT_MODE
    {
        WEEKLY_ENDAT = 1,
        WEEKLY_ENDAFTER = 2,
        MONTHLY_BYWEEKENDAT = 3,
        MONTHLY_BYWEEKENDAFTER = 4,
        MONTHLY_BYDAYENDAT = 5,
        MONTHLY_BYDAYENDAFTER = 6,
        INTERVAL = 7,
        ONCE_ENDON = 8,
        ONCE_ENDAFTER = 9,
        TRIGGER_ENDON = 10,
        TRIGGER_ENDAFTER = 11
    }
}
