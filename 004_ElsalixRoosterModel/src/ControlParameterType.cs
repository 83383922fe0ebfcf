namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The role of a control parameter (its controlParameterTypeId). The four value types are
    /// numbered like the control types they belong to, so that a control type cast to this enum
    /// names its value parameter.
    /// </summary>
    public enum ControlParameterType
    {
        Enabled = 0,
        BooleanValue = 1,
        CommandValue = 2,
        SelectorValue = 3,
        LevelValue = 4,
        Label = 10,
        ToggleType,
        Binary,
        SelectionCount,
        ReadOnlyInput,
        Lock,
        Activate,
        Deactivate,
        ForegroundColor,
        BackroundColor,
        ScreenColor,
        ItemColor,
        Theme,
        FontSize,
        AuxMono,
        AmpMute,
        LineMute,
        HeadphoneMute,
        Elements
    }
}
