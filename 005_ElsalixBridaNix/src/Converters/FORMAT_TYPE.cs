namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// The kind of value a converter formats to, as the View's converters name it in their
    /// ValueConversion attributes; no converter reads a member of it.
    /// </summary>
    public enum FORMAT_TYPE
    {
    }
}
