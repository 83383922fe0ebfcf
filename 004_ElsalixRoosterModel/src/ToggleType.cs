namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum indicates how Rooster and Device expect Toggle control to be presented on UIs and web manager.
    /// </summary>
    public enum ToggleType
    {
        /// <summary>
        /// Switch = 1 is reused by EventControlMode.Toggle and PresetType.Boolean, so changing it
        /// changes those values too.
        /// </summary>
        Switch = 1,
        Button,
        Indicator,
        /// <summary>
        /// The type a new web toggle starts with: the switch.
        /// </summary>
        Standard = Switch
    }
}
