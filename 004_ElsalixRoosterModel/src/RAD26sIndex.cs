namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Keys of the RAD26 display's list parameters that sit beside the list's own: the enabled
    /// state and the level value of each item (item n at key + n * 256).
    /// </summary>
    public enum RAD26sIndex : uint
    {
        TYPE_ENABLED_OFFSET = 484352,
        TYPE_LEVEL_VALUE_OFFSET = 494592
    }
}
