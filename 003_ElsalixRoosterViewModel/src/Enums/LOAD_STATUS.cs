namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The steps of loading a configuration, as the load status window shows them.
    /// </summary>
    public enum LOAD_STATUS
    {
        NOT_LOADING,
        LOADING,
        UPDATING_VIEWS,
        OPERATION_COMPLETE,
    }
}
