namespace Elsalix.Rooster.Model
{
    public enum SwitchType
    {
        /// <summary>
        /// Latching is 0, so it is the value of an unset field.
        /// </summary>
        Latching = 0,
        Momentary,
        /// <summary>
        /// A toggle that the user cannot switch: read-only, and in no preset.
        /// </summary>
        Fixed
    }
}
