namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// The kind of object an undo stack entry belongs to.
    /// </summary>
    public enum UndoObjectType
    {
        CONTROL,
        /// <summary>
        /// An entry of several records at once (ConfigManager.AddCompoundEntryToUndoStack): its
        /// data are the lists of the records' messages before and after.
        /// </summary>
        COMPOUND
    }
}
