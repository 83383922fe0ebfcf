using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// One drag as its source describes it: the operation, the name drop targets know the source
    /// by, the data carried and the cursor shown meanwhile.
    /// </summary>
    public class DragSourceInfo
    {
        public DragDropOp Operation { get; set; }

        public string Name { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// DEFAULT leaves WPF's own drag cursors.
        /// </summary>
        public ElsalixCursorType CursorType { get; set; }
    }
}
