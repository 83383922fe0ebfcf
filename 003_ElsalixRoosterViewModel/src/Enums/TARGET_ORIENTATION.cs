namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The orientation of a control page target.
    /// </summary>
    public enum TARGET_ORIENTATION
    {
        LAYOUT_PORTRAIT,
        LAYOUT_LANDSCAPE,
    }
}
