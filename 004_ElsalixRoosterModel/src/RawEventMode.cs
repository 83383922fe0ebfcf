namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum is used when scheduling an event. This enum is just a mapping of the values
    /// which are stored in the Event_Recurrence_Mode field in the Configs database table. 
    /// Therefore, this enum MUST contain exactly the same list of enums as found in that 
    /// database column definition. This enum is utilized when loading scheduled event data
    /// from the configuration or writing it back to configuration.
    /// </summary>
    public enum RawEventMode
    {
        // Event_Recurrence_Mode = 1
        WeeklyEndAt = 1,
        
        // Event_Recurrence_Mode = 2
        WeeklyEndAfter,
        
        // Event_Recurrence_Mode = 3
        MonthlyByWeekEndAt,
        
        // Event_Recurrence_Mode = 4
        MonthlyByWeekEndAfter,
        
        // Event_Recurrence_Mode = 5
        MonthlyByDayEndAt,
        
        // Event_Recurrence_Mode = 6
        MonthlyByDayEndAfter,
        
        // Event_Recurrence_Mode = 7
        Interval,
        
        // Event_Recurrence_Mode = 8
        OnceEndOn,
        
        // Event_Recurrence_Mode = 9
        OnceEndAfter,

        // Event_Recurrence_Mode = 10
        TriggerEndOn,

        // Event_Recurrence_Mode = 11
        TriggerEndAfter,

        // Event_Recurrence_Mode = 12
        TriggerEndAt
    }
}
