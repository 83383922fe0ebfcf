namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// A view model that items are dropped on (the DataContext of an element marked
    /// DragDropManager.IsDropTarget).
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// The drag moves over the target; setting dropInfo.DragSourceInfo.Operation says whether
        /// (and how) it may drop here.
        /// </summary>
        void DragOver(DropTargetInfo dropInfo);

        void DragLeave(DropTargetInfo dropInfo);

        void Drop(DropTargetInfo dropInfo);
    }
}
