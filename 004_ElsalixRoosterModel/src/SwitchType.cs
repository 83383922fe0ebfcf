namespace Elsalix.Rooster.Model
{
    public enum SwitchType
    {
        /// <summary>
        /// Latching is 0, so it is the value of an unset field.
        /// </summary>
        Latching = 0,
        Momentary
    }
}
