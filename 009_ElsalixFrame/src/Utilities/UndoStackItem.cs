namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// One entry of the undo stack: which object changed, how, and snapshots of it before
    /// (OldData) and after (NewData) the change.
    /// </summary>
    public class UndoStackItem
    {
        #region Properties

        public uint ObjectID { get; private set; }
        public UndoObjectType ObjectType { get; private set; }
        public object OldData { get; private set; }
        public object NewData { get; private set; }
        public UndoOperation operation { get; private set; }

        #endregion

        #region Constructors

        public UndoStackItem(uint objectID, UndoObjectType objectType, object oldData, object newData, UndoOperation operation)
        {
            ObjectID = objectID;
            ObjectType = objectType;
            OldData = oldData;
            NewData = newData;
            this.operation = operation;
        }

        #endregion
    }
}
