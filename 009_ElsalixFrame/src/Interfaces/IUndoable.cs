using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.ElsalixFrame.Interfaces
{
    /// <summary>
    /// An object that can take back (undo) or apply again (redo) a change recorded on the undo
    /// stack.
    /// </summary>
    public interface IUndoable
    {
        void ApplyUndo(UndoStackItem usi);

        void ApplyRedo(UndoStackItem usi);
    }
}
