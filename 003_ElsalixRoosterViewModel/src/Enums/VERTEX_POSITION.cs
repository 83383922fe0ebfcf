namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// Where a vertex stands on its branch.
    /// </summary>
    public enum VERTEX_POSITION
    {
        START,
        MIDDLE,
        END,
    }
}
