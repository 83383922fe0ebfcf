namespace Elsalix.Rooster.View.Utility
{
    /// <summary>
    /// The parameter of a "Set Busy Action" message: a slow action starts (the designer goes busy) or is DONE.
    /// </summary>
    public enum BUSY_ACTION
    {
        DONE,
        EXPAND_PALETTE
    }
}
