namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// The kind of object an undo stack entry belongs to.
    /// </summary>
    public enum UndoObjectType
    {
        CONTROL
    }
}
