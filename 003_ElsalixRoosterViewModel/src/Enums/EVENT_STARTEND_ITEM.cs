namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// END_AFTER_RADIO and END_AFTER are separate members, with values 5 and 6.
    /// </summary>
    public enum EVENT_STARTEND_ITEM
    {
        START_AT_WEEKLY,
        START_AT_MONTHLY,
        START_ON,
        END_AT_RADIO,
        END_ON_RADIO,
        END_AFTER_RADIO,
        END_AFTER,
        // Items of the event window's start and end section (RecurrenceModeToStartEndItemVisibility)
        COMMON_STARTTIME,
        COMMON_ENDTIME,
        COMMON_DURATION,
        STARTABIT_COMMON,
        ENDABIT_COMMON,
        STARTENDABIT_NOT_AMNS,
        STARTENDABIT_AMNS,
    }
}
