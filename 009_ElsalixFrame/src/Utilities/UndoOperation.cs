namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// The kind of change an undo stack entry records.
    /// </summary>
    public enum UndoOperation
    {
        NAME,
        DEVICE_CONTROL_TYPE,
        RESOURCE,
        CONTROL_MOVE_UP,
        CONTROL_MOVE_DOWN,
        ControlAdded,
        RecordCreated
    }
}
