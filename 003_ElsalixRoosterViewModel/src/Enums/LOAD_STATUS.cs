namespace Elsalix.Rooster.ViewModel.Enums
{
    /// <summary>
    /// The steps of loading a configuration, numbered on the load status window's bar of 19 steps:
    /// the Model's loading first, then the views, then done.
    /// </summary>
    public enum LOAD_STATUS
    {
        NOT_LOADING = 0,
        LOADING = 1,
        UPDATING_VIEWS = 18,
        OPERATION_COMPLETE = 19,
    }
}
