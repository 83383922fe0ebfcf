using System;
using System.Collections.Generic;
using System.Windows;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// Object used for drag and drop
    /// </summary>
    [Serializable()]
    public class ProcessingClipData
    {
        /// <summary>
        /// Identifies the kind of content. It stays empty unless the creator sets it.
        /// </summary>
        public string Format = string.Empty;

        /// <summary>
        /// Position of the left edge of the Block in grid units (not including Telegram wire)
        /// </summary>
        public double LeftEdge_GridUnits = 0;

        /// <summary>
        /// Position of the top edge of the Block in grid units (not including Telegram wire)
        /// </summary>
        public double TopEdge_GridUnits = 0;

        /// <summary>
        /// Width of the Block in grid units (not including Telegram wire)
        /// </summary>
        public double Width_GridUnits = 0;

        /// <summary>
        /// Height of the Block in grid units (not including Telegram wire)
        /// </summary>
        public double Height_GridUnits = 0;

        /// <summary>
        /// X position of the original Block in absolute pixel units
        /// </summary>
        public double X_Original = 0;

        /// <summary>
        /// Y position of the original Block in absolute pixel units
        /// </summary>
        public double Y_Original = 0;

        /// <summary>
        /// Position of the upper edge of the original Block in grid units (including Telegram wire)
        /// </summary>
        public double TopEdge_GridUnits_Original = 0;

        /// <summary>
        /// The copied payload. [Serializable] only holds if whatever is stored here is serializable
        /// too.
        /// </summary>
        public object Data = null;

        /// <summary>
        /// True if the data is a block within another block
        /// 
        /// Prevents regular drag and drop into ProcessingWorkspace
        /// </summary>
        public bool IsBlockInBlock = false;
    }


    /// <summary>
    /// Object used for drag and drop
    /// </summary>
    [Serializable()]
    public class ProcessingClipItem
    {
        /// <summary>
        /// X position of the original element in absolute pixel units
        /// </summary>
        public double X_Original = 0;

        /// <summary>
        /// Y position of the original element in absolute pixel units
        /// </summary>
        public double Y_Original = 0;

        /// <summary>
        /// Branch bend points of a copied wire, in the same absolute pixel units as X_Original and
        /// Y_Original.
        /// </summary>
        public List<Point> branchVertices_Original = new List<Point>();

        public object Data = null;
    }
}
