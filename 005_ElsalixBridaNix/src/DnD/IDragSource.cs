namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// A view model that items are dragged from (the DataContext of an element marked
    /// DragDropManager.IsDragSource).
    /// </summary>
    public interface IDragSource
    {
        /// <summary>
        /// Fills in the drag (operation, name, data, cursor); a drag left at None does not start.
        /// </summary>
        void StartDrag(DragSourceInfo dragSourceInfo);

        /// <summary>
        /// Called once the drag has ended, dropped or not.
        /// </summary>
        void EndDrag(DragSourceInfo dragSourceInfo);
    }
}
