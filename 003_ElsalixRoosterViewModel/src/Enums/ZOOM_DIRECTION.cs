namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// Which way a workspace zooms.
    /// </summary>
    public enum ZOOM_DIRECTION
    {
        IN,
        OUT,
    }
}
