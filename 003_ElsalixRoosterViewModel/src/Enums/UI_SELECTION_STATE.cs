namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// How an item shows its selection in a workspace.
    /// </summary>
    public enum UI_SELECTION_STATE
    {
        NONE,
        NORMAL,
        SELECTED,
        PRIMARY,
        SECONDARY,
        SELECTED_PRIMARY,
        SELECTED_SECONDARY,
        PARENT_OF_SELECTED,
    }
}
