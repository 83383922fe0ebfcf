namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The units a level is shown in.
    /// </summary>
    public enum SYSTEMLEVEL_UNITS
    {
        DB,
        PERCENT
    }
}
