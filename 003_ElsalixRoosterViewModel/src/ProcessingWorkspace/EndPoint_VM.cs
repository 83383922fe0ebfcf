/*
 * View model for one end of a wire on the processing canvas. It keeps the end's pixel position,
 * the margins used to place its node and thumb, and the position and Bezier control point the wire
 * curve is drawn from. Dragging runs in a fixed order: StartMovingEndPoint fills the movement list
 * and records the start position, MoveEndPointToPoint or MoveEndPointByDelta shift every listed
 * end in the view only, and StopMovingEndPoint works out the net displacement and commits it to
 * the model through the shared ProcessingWorkspaceVM. That workspace also carries the wiring
 * start/end nodes, wire mode and selection state read and cleared here. The move and stop methods
 * index the movement list at 0, so StartMovingEndPoint must run first; the list starts empty and
 * indexing it would throw.
 */
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using Model;
    using GalaSoft.MvvmLight;
    using System.Collections.Generic;
    using System.Windows;

    public class EndPoint_VM : ViewModelBase
    {
        private EndPoint _endPoint;
        private Wire_VM _parentWireVM;

        private Node_VM _connectedNodeVM;

        /// <summary>
        /// Holds the flag returned by Node_VM.GetEndPointsForMovement, or true when this end moves
        /// on its own.
        /// </summary>
        private bool _isEndPointWithThumbInList;
        /// <summary>
        /// XPixelPos of the first movement end at drag start; StopMovingEndPoint subtracts it to
        /// get the total drag.
        /// </summary>
        private double _endPointStartX_PU;
        private double _endPointStartY_PU;
        /// <summary>
        /// Ends that move together during a drag. Index 0 is the reference end whose IsDragging
        /// flag is toggled and whose position measures the drag.
        /// </summary>
        private List<EndPoint_VM> _movementEndPoints;

        /// <summary>
        /// Thickness is a struct, so Left/Top are changed in place on these fields and kept at the
        /// pixel position minus 4.0 (node) and minus 8.0 (thumb). For example, XPixelPos 100 gives
        /// NodeMargin.Left 96 and NodeThumbMargin.Left 92.
        /// </summary>
        private Thickness _nodeMargin = new Thickness(0, 0, 0, 0);
        private Thickness _nodeThumbMargin = new Thickness(0, 0, 0, 0);

        private double _xPixelPos;
        private double _yPixelPos;

        private Point _position_PU;
        private Point _bezierControlPosition_PU;
        private bool _isDragging;
        private bool _isConnected;

        public EndPoint_VM(EndPoint endPoint, Wire_VM parentWireVM)
        {
            _endPoint = endPoint;
            _parentWireVM = parentWireVM;
            _connectedNodeVM = null;
            _movementEndPoints = new List<EndPoint_VM>();
        }

        /// <summary>
        /// True only when the given model end is the one this view model wraps.
        /// </summary>
        public bool IsMatch(EndPoint endPoint)
        {
            if (_endPoint != endPoint)
            {
                return false;
            }

            return true;
        }

        public void StartMovingEndPoint()
        {
            // Attached end: the connected node fills the list with the ends that move with it. The
            // wiring start node is then set to the node at the wire's other end. If EndPoint1's
            // node is not this end's node, EndPoint1 is the far end; otherwise it is EndPoint2.
            if (IsConnected && _connectedNodeVM != null)
            {
                _movementEndPoints.Clear();
                _isEndPointWithThumbInList = _connectedNodeVM.GetEndPointsForMovement(_movementEndPoints, this);

                if (ParentWireVM.EndPoint1VM.ConnectedNodeVM != _connectedNodeVM)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode = ParentWireVM.EndPoint1VM.ConnectedNodeVM;
                }
                else
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode = ParentWireVM.EndPoint2VM.ConnectedNodeVM;
                }
            }
            else
            {
                // Unattached end: only this end moves, and its wire becomes the selection.
                _movementEndPoints.Clear();
                _movementEndPoints.Add(this);

                if (_parentWireVM != null)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_parentWireVM);
                }

                _isEndPointWithThumbInList = true;
            }

            _endPointStartX_PU = _movementEndPoints[0].XPixelPos;
            _endPointStartY_PU = _movementEndPoints[0].YPixelPos;
        }

        /// <summary>
        /// The delta is measured from this end's own position, not from the reference end's. It is
        /// then applied to every listed end. For example, this end at (40,60) dragged to (50,55)
        /// shifts each listed end by (10,-5).
        /// </summary>
        public void MoveEndPointToPoint(Point pointNewPosition)
        {
            // move whole block if need to
            _movementEndPoints[0].IsDragging = true;
            double xDelta = pointNewPosition.X - XPixelPos;
            double yDelta = pointNewPosition.Y - YPixelPos;

            foreach (EndPoint_VM iter in _movementEndPoints)
            {
                iter.SetXYPixelPos_Delta(xDelta, yDelta);
            }
        }

        /// <summary>
        /// Same as MoveEndPointToPoint, but the caller supplies the delta directly.
        /// </summary>
        public void MoveEndPointByDelta(Point pointDelta)
        {
            // move whole block if need to
            _movementEndPoints[0].IsDragging = true;

            foreach (EndPoint_VM iter in _movementEndPoints)
            {
                iter.SetXYPixelPos_Delta(pointDelta.X, pointDelta.Y);
            }
        }

        /// <summary>
        /// The net drag is the reference end's current position minus the start recorded by
        /// StartMovingEndPoint.
        /// </summary>
        public void StopMovingEndPoint()
        {
            // move whole block if need to
            double xDelta = _movementEndPoints[0].XPixelPos - _endPointStartX_PU;
            double yDelta = _movementEndPoints[0].YPixelPos - _endPointStartY_PU;

            // When the end is dropped on a ghost node, that node is added. If this moves the
            // reference end vertically, yDelta is reduced by the larger of one grid unit and the
            // vertical shift. For example, with a grid unit of 10, a shift of 25 lowers yDelta by
            // 25 and a shift of 3 lowers it by 10.
            if (VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode != null && VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode.IsGhost)
            {
                double oldYPosition = _movementEndPoints[0].YPixelPos;
                Point pos_PU = new Point();
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode.AddNode(ref pos_PU);

                double newYPosition = _movementEndPoints[0].YPixelPos;
                if (oldYPosition != newYPosition)
                {
                    double min = System.Math.Max(Utility.ProcessingUtil.GetGridUnits(), newYPosition - oldYPosition);
                    yDelta -= min;
                }
            }

            // Drag flag, wire mode and wiring nodes are cleared whether or not anything moved.
            _movementEndPoints[0].IsDragging = false;

            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode = false;

            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringStartNode = null;
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.WiringEndNode = null;

            // A press and release with no net movement leaves the model untouched.
            if (xDelta != 0 || yDelta != 0)
            {
                //remove from the selection so that it doesn't move with the rest of the constellation
                if (_connectedNodeVM != null)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.RemoveFromSelection(_connectedNodeVM);
                }

                // The workspace receives the whole movement list with the net deltas.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.MoveEndPointsByDelta_Model(_movementEndPoints, xDelta, yDelta);

                //put it back in the list
                if (_connectedNodeVM != null)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.AddToSelection(_connectedNodeVM);
                }
            }
        }

        /// <summary>
        /// Used when a block moves the end. It shifts the position with none of the drag
        /// bookkeeping.
        /// </summary>
        public void MoveEndPointByDelta_FromBlock(double xDelta_PU, double yDelta_PU)
        {
            SetXYPixelPos_Delta(xDelta_PU, yDelta_PU);
        }

        /// <summary>
        /// Each axis is applied only when its delta is nonzero. Position_PU is set once after both
        /// axes, so the parent wire's Bezier update runs once; the XPixelPos/YPixelPos setters
        /// would run it once per axis. A (0,0) delta does nothing.
        /// </summary>
        public void SetXYPixelPos_Delta(double xDelta, double yDelta)
        {
            if (xDelta != 0)
            {
                _xPixelPos = _xPixelPos + xDelta;
                _nodeMargin.Left = _xPixelPos - 4.0;
                _nodeThumbMargin.Left = _xPixelPos - 8.0;

                RaisePropertyChanged("XPixelPos");
                RaisePropertyChanged("NodeMargin");
                RaisePropertyChanged("NodeThumbMargin");
            }

            if (yDelta != 0)
            {
                _yPixelPos = _yPixelPos + yDelta;
                _nodeMargin.Top = _yPixelPos - 4.0;
                _nodeThumbMargin.Top = _yPixelPos - 8.0;

                RaisePropertyChanged("YPixelPos");
                RaisePropertyChanged("NodeMargin");
                RaisePropertyChanged("NodeThumbMargin");
            }

            if (xDelta != 0 || yDelta != 0)
            {
                this.Position_PU = new Point(_xPixelPos, _yPixelPos);
            }
        }

        public EndPoint EndPoint
        {
            get
            {
                return _endPoint;
            }
        }

        public Wire_VM ParentWireVM
        {
            get
            {
                return _parentWireVM;
            }
        }

        public Node_VM ConnectedNodeVM
        {
            get { return _connectedNodeVM; }
            set { _connectedNodeVM = value; }
        }

        /// <summary>
        /// Equal values are ignored. A change updates the margins and Position_PU, which in turn
        /// refreshes the wire's control points.
        /// </summary>
        public double XPixelPos
        {
            get
            {
                return _xPixelPos;
            }

            set
            {
                if (value != _xPixelPos)
                {
                    _xPixelPos = value;
                    _nodeMargin.Left = _xPixelPos - 4.0;
                    _nodeThumbMargin.Left = _xPixelPos - 8.0;
                    this.Position_PU = new Point(_xPixelPos, _yPixelPos);

                    RaisePropertyChanged("XPixelPos");
                    RaisePropertyChanged("NodeMargin");
                    RaisePropertyChanged("NodeThumbMargin");
                }
            }
        }

        public double YPixelPos
        {
            get
            {
                return _yPixelPos;
            }

            set
            {
                if (value != _yPixelPos)
                {
                    _yPixelPos = value;
                    _nodeMargin.Top = _yPixelPos - 4.0;
                    _nodeThumbMargin.Top = _yPixelPos - 8.0;
                    this.Position_PU = new Point(_xPixelPos, _yPixelPos);

                    RaisePropertyChanged("YPixelPos");
                    RaisePropertyChanged("NodeMargin");
                    RaisePropertyChanged("NodeThumbMargin");
                }
            }
        }

        /// <summary>
        /// The setter always calls the parent wire's UpdateBezierControlPoints, even for an
        /// unchanged value, so _parentWireVM must be set before any position change.
        /// </summary>
        public Point Position_PU
        {
            get
            {
                return _position_PU;
            }

            set
            {
                _position_PU = value;
                _parentWireVM.UpdateBezierControlPoints();
                RaisePropertyChanged("Position_PU");
            }
        }

        /// <summary>
        /// Written by Wire_VM.UpdateBezierControlPoints from both ends' positions.
        /// </summary>
        public Point BezierControlPosition_PU
        {
            get
            {
                return _bezierControlPosition_PU;
            }

            set
            {
                _bezierControlPosition_PU = value;
                RaisePropertyChanged("BezierControlPosition_PU");
            }
        }

        /// <summary>
        /// Within a drag, only the first end of the movement list has this set.
        /// </summary>
        public bool IsDragging
        {
            get
            {
                return _isDragging;
            }

            set
            {
                if (value != _isDragging)
                {
                    _isDragging = value;
                    RaisePropertyChanged("IsDragging");
                }
            }
        }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }

            set
            {
                if (value != _isConnected)
                {
                    _isConnected = value;
                    RaisePropertyChanged("IsConnected");
                }
            }
        }

        /// <summary>
        /// Replacing the margin here is overwritten on the next position change, which resets
        /// Left/Top from the pixel position.
        /// </summary>
        public Thickness NodeMargin
        {
            get
            {
                return _nodeMargin;
            }

            set
            {
                _nodeMargin = value;
                RaisePropertyChanged("NodeMargin");
            }
        }

        public Thickness NodeThumbMargin
        {
            get
            {
                return _nodeThumbMargin;
            }

            set
            {
                _nodeThumbMargin = value;
                RaisePropertyChanged("NodeThumbMargin");
            }
        }
    }
}
