namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// How an item shows itself during a drag and drop.
    /// </summary>
    public enum UI_DND_HIGHLIGHT_STATE
    {
        NORMAL,
        DRAG_SOURCE,
        DROP_TARGET_VALID,
        DROP_TARGET_INVALID,
        NOT_DROP_TARGET,
    }
}
