/*
 * Two enums describe a load: its current step or result, and the kind of operation.
 */
namespace Elsalix.Rooster.Model
{
    public enum LoadStatus
    {
        UnableToLoad = -1,
        Done = 0,
        /// <summary>
        /// Implicit values count up from Done, so MUnloading is 1 and InitializingParameters is 19.
        /// </summary>
        MUnloading,
        MUpdating,
        MReadingDevices,
        MReadingBlocks,
        MReadingWires,
        MReadingLinks,
        MReadingPresetGroups,
        MReadingPresets,
        MReadingPaging,
        MSettingMutes,
        Unloading,
        OpeningDatabase,
        CreatingQueries,
        CreatingBlocks,
        CreatingDevices,
        CreatingPaging,
        CreatingLinks,
        CreatingPresets,
        InitializingParameters,
        /// <summary>
        /// Saving is set apart at 100, clear of the numbered steps.
        /// </summary>
        Saving = 100
    }

    public enum LoadType
    {
        None,
        Apply,
        Load,
        Open,
        New,
        Connect,
        Disconnect,
        Saving
    }
}
