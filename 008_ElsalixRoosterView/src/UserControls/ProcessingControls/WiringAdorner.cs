using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Drawn over the processing canvas while a branch is wired (its DataContext being the
    /// workspace): the line runs from where the branch starts, and follows the mouse from the last
    /// bend point. Released on a node that takes the branch, the branches are made
    /// (ProcessingWorkspace_VM.EndBranch); released elsewhere, a bend point is set there. Stacked end
    /// points draw the branch's ends one grid row apart, combined end points join them at one point
    /// (all the branches end on one node), and the stagger direction shifts the line a row to the
    /// left or right. The workspace's host is not drawn on.
    /// </summary>
    public class WiringAdorner : Adorner
    {
        #region Locals

        private const double _rowOffset = 10.0;
        private readonly List<Point> _points = new List<Point>();
        private readonly Pen _pen;
        private Point? _mousePoint;
        private STAGGER_DIRECTION _staggerDirection = STAGGER_DIRECTION.UNSET;
        private bool _combineEndPoints;
        private bool _stackEndPoints;
        private readonly ProcessingWorkspace_VM _workspaceVM;

        #endregion Locals

        #region Constructor

        public WiringAdorner(ProcessingCanvas processingCanvas, Control workspaceHost)
            : base(processingCanvas)
        {
            _pen = new Pen((RH.Get("RFUI.Brush.Selection_Primary") as Brush) ?? Brushes.Blue, 2);
            IsHitTestVisible = true;
            _workspaceVM = processingCanvas.DataContext as ProcessingWorkspace_VM;
        }

        #endregion Constructor

        #region Properties

        public bool CombineEndPoints
        {
            get { return _combineEndPoints; }
            set { _combineEndPoints = value; InvalidateVisual(); }
        }

        public bool StackEndPoints
        {
            get { return _stackEndPoints; }
            set { _stackEndPoints = value; InvalidateVisual(); }
        }

        public STAGGER_DIRECTION StaggerDirection
        {
            get { return _staggerDirection; }
            set { _staggerDirection = value; InvalidateVisual(); }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Hands the bend points set so far to the branches being drawn, which the cancel ends
        /// there (ProcessingWorkspace_VM.CancelBranch), and drops them here.
        /// </summary>
        public void SetCancelBranchPoints()
        {
            _workspaceVM.SetBranchPoints(_points, _combineEndPoints);
            _points.Clear();
            _mousePoint = null;
            InvalidateVisual();
        }

        public void UpdateWireRendering()
        {
            InvalidateVisual();
        }

        public void Cleanup()
        {
            _points.Clear();
            _mousePoint = null;
        }

        #endregion Public Methods

        #region Overrides

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mousePoint = e.GetPosition(AdornedElement);
            InvalidateVisual();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Point point = e.GetPosition(AdornedElement);
            if (_points.Count == 0 && point.X.PixelsToGridUnits_Floor() == _workspaceVM.WiringStartPoint.X.PixelsToGridUnits_Floor()
                && point.Y.PixelsToGridUnits_Floor() == _workspaceVM.WiringStartPoint.Y.PixelsToGridUnits_Floor())
            {
                // The press that started the branch, released where it started: no bend point.
                return;
            }
            _points.Add(point);
            if (_workspaceVM.SetBranchPoints(_points, _combineEndPoints))
            {
                // Wire mode may go on (Ctrl or Shift held): the next set starts afresh.
                _points.Clear();
                _workspaceVM.EndBranch(_combineEndPoints);
            }
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent fill, so that the adorner takes the mouse all over the canvas.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(AdornedElement.RenderSize));

            double half = ProcessingUtil.GRID_UNIT_PIXELS / 2;
            List<Point> line = new List<Point>() { new Point(_workspaceVM.WiringStartPoint.X + half, _workspaceVM.WiringStartPoint.Y + half) };
            line.AddRange(_points);
            if (_mousePoint.HasValue)
            {
                line.Add(_mousePoint.Value);
            }
            double shift = _staggerDirection == STAGGER_DIRECTION.LEFT ? -_rowOffset : _staggerDirection == STAGGER_DIRECTION.RIGHT ? _rowOffset : 0;
            for (int i = 1; i < line.Count; i++)
            {
                Point from = new Point(line[i - 1].X + shift, line[i - 1].Y);
                Point to = new Point(line[i].X + shift, line[i].Y);
                drawingContext.DrawLine(_pen, from, to);
                if (_stackEndPoints && !_combineEndPoints && i == line.Count - 1)
                {
                    drawingContext.DrawLine(_pen, new Point(from.X, from.Y + _rowOffset), new Point(to.X, to.Y + _rowOffset));
                }
            }
        }

        #endregion Overrides
    }
}
