/*
 * Ways a monthly event repeats: by week and time, or on specific days.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum EVENT_RECURRENCE_MONTHLY
    {
        WEEK_AND_TIME,
        SPECIFIC_DAYS
    }
}
