namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The kind of a control; stored as its number in the control's message (controlType), so
    /// the numbers must not change. Toggle, Command and Selector have the numbers of
    /// EventControlMode, and Line is 6, as the RAD26 display code relies on.
    /// </summary>
    public enum ControlType
    {
        Uncontrollable = 0,
        Toggle,
        Command,
        Selector,
        Level,
        Label,
        Line,
        DisplayParms,
        RAD26Level,
        RAD26Other
    }
}
