using System.Windows;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// A drag as a drop target sees it: the source's description, the WPF event (for the mouse
    /// position) and the element under the mouse.
    /// </summary>
    public class DropTargetInfo
    {
        public DropTargetInfo(DragSourceInfo dragSourceInfo, DragEventArgs dragEventArgs, UIElement visualTarget)
        {
            DragSourceInfo = dragSourceInfo;
            DragEventArgs = dragEventArgs;
            VisualTarget = visualTarget;
        }

        /// <summary>
        /// Null when the drag did not come from a DragDropManager source.
        /// </summary>
        public DragSourceInfo DragSourceInfo { get; private set; }

        public DragEventArgs DragEventArgs { get; private set; }

        public UIElement VisualTarget { get; private set; }

        /// <summary>
        /// The data the source carries.
        /// </summary>
        public object Data
        {
            get { return DragSourceInfo == null ? null : DragSourceInfo.Data; }
        }
    }
}
