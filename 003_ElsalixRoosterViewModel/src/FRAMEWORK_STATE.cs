namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// Framework states. The values start at 1, so default(FRAMEWORK_STATE) is not a named state.
    /// </summary>
    public enum FRAMEWORK_STATE
    {
        Normal = 1,
        Busy = 2,
        Popup = 3,
        // A window over the designer (FrameworkStateToBlurRadius)
        PRESET_MANAGER,
        PREFERENCES,
    }
}
