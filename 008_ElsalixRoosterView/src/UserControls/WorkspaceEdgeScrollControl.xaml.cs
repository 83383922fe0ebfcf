/*
 * Scrolls the workspace when a block, branch or vertex is dragged over this edge strip, by
 * starting and stopping scroll timers on the EdgeDrag_VM in its DataContext. Class handlers make
 * each instance see every Thumb drag in the application, and the instance filters those drags by
 * active workspace and by the dragged item's view model. At drag start it records its own screen
 * rectangle and the workspace scale, and on each delta it tests the dragged element's scaled
 * rectangle against that rectangle. A static owner field lets one strip at a time hold the drag
 * scroll; a smaller strip, or one entered later, can take it over.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.View.UserControls
{
    public partial class WorkspaceEdgeScrollControl : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Limit, in unscaled layout units, on the height counted for the dragged element while the
        /// vertical move direction is north.
        /// </summary>
        private const double _maxBlockHeight = 175.0;

        /// <summary>
        /// Set only at drag start, for an eligible drag in the active workspace; the delta and
        /// completed handlers do nothing while it is false. It is not cleared at completion, only
        /// at the next drag start.
        /// </summary>
        private bool _scrollEnabled = false;

        /// <summary>
        /// Counts the deltas of the current eligible drag so that the hide message is sent only on
        /// the first one.
        /// </summary>
        private int _dragDeltaCount = 0;

        private ViewModel.Utility.EdgeDrag_VM _edgeDragVM = null;

        /// <summary>
        /// Shared by every instance: the strip that currently owns the drag scroll, or null when no
        /// strip does.
        /// </summary>
        private static WorkspaceEdgeScrollControl _exclusiveControl = null;

        /// <summary>
        /// This control's bounds in screen coordinates, captured at drag start; they do not follow
        /// moves or resizes that happen during the drag.
        /// </summary>
        private Rect _targetRect = new Rect(0, 0, 0, 0);

        private double _scaleFactor = 1.0;

        /// <summary>
        /// DateTime ticks of when the dragged element first overlapped this strip; 0 means it is
        /// not currently inside.
        /// </summary>
        private long _dragEntryTimeStamp = 0;

        #endregion Member Variables

        #region Constructors and Initializers

        public WorkspaceEdgeScrollControl ()
        {
            InitializeComponent();

            DataContextChanged += WorkspaceEdgeScrollControl_DataContextChanged;

            // handledEventsToo is true, so enter and leave arrive even when a child marks them
            // handled; entering starts the timer with the argument 500, and leaving stops it.
            AddHandler(Mouse.MouseEnterEvent, new MouseEventHandler(WorkspaceEdgeScrollControl_MouseEnter), true);
            AddHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(WorkspaceEdgeScrollControl_MouseLeave), true);

            // Class handlers apply to every Thumb in the application and are registered again by
            // each new instance; the checks inside the handlers decide which drags count.
            EventManager.RegisterClassHandler(typeof(Thumb), Thumb.DragStartedEvent,   new RoutedEventHandler(Thumb_DragStartedEvent), true);
            EventManager.RegisterClassHandler(typeof(Thumb), Thumb.DragDeltaEvent,     new RoutedEventHandler(Thumb_DragDeltaEvent), true);
            EventManager.RegisterClassHandler(typeof(Thumb), Thumb.DragCompletedEvent, new RoutedEventHandler(Thumb_DragCompletedEvent), true);
        }

        #endregion Constructors and Initializers

        #region Event Handlers

        private void WorkspaceEdgeScrollControl_DataContextChanged (object sender, DependencyPropertyChangedEventArgs e)
        {
            _edgeDragVM = this.DataContext as ViewModel.Utility.EdgeDrag_VM;
        }

        private void WorkspaceEdgeScrollControl_MouseEnter (object sender, MouseEventArgs e)
        {
            _edgeDragVM.StartScrollTimer(500);
        }

        private void WorkspaceEdgeScrollControl_MouseLeave (object sender, MouseEventArgs e)
        {
            _edgeDragVM.StopScrollTimer();
        }

        private void Thumb_DragStartedEvent (object sender, RoutedEventArgs e)
        {
            // A drag in any workspace other than this control's disables scrolling for this
            // instance at once.
            if (Workspace != VMLocator.MainStatic.ActiveWorkspace)
            {
                _scrollEnabled = false;
                return;
            }

            _scrollEnabled = false;

            Control control = e.Source as Control;

            if (control != null)
            {
                // Only blocks, branches and vertices qualify; any other Thumb drag, or a source
                // that is not a Control, leaves scrolling disabled.
                if (control.DataContext is ViewModel.ProcessingWorkspace.Block_VM ||
                    control.DataContext is ViewModel.ProcessingWorkspace.Branch_VM ||
                    control.DataContext is ViewModel.ProcessingWorkspace.Vertex_VM)
                {
                    _scrollEnabled = true;

                    _dragDeltaCount = 0;

                    Point topLeft = this.PointToScreen(new Point(0, 0));
                    Point lowerRight = new Point(topLeft.X + this.ActualWidth, topLeft.Y + this.ActualHeight);
                    _targetRect = new Rect(topLeft, lowerRight);

                    // Any active workspace other than Processing takes the scale factor of the
                    // Hardware navigation manager.
                    if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing)
                    {
                        _scaleFactor = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM.WS_ScaleFactor;
                    }
                    else /* Assume Hardware */
                    {
                        _scaleFactor = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM.WS_ScaleFactor;
                    }
                }
            }
        }

        private void Thumb_DragDeltaEvent (object sender, RoutedEventArgs e)
        {
            if (!_scrollEnabled)
            {
                return;
            }

            _dragDeltaCount++;

            if (_dragDeltaCount == 1)
            {
                // hide PropertyWindows
                //
                MessagingPayload payload = null;
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Hide All Properties during drag");
            }

            Control control = e.Source as Control;

            if (control != null)
            {
                // PointToScreen gives the corner on screen, but ActualWidth and ActualHeight are
                // layout sizes, so they are multiplied by the scale. Example: a block 300 high at
                // scale 0.5 counts as 150, or as 87.5 when moving north, because its height is
                // first capped at 175.
                Point topLeft = control.PointToScreen(new Point(0, 0));
                double height = control.ActualHeight;
                // limit the visual height to speed up the collision detect
                if (_edgeDragVM.MoveDirection_Vert == MOVE_DIRECTION.NORTH)
                {
                    height = Math.Min(height, _maxBlockHeight);
                }

                Point lowerRight = new Point(topLeft.X + control.ActualWidth * _scaleFactor, topLeft.Y + height * _scaleFactor);
                Rect  sourceRect = new Rect(topLeft, lowerRight);

                if (_targetRect.IntersectsWith(sourceRect) || _targetRect.Contains(sourceRect))
                {
                    if (_dragEntryTimeStamp == 0)
                    {
                        _dragEntryTimeStamp = DateTime.Now.Ticks;
                    }

                    // The first strip entered takes the empty owner slot and starts its timer with
                    // the dragged item's view model.
                    if (_exclusiveControl == null)
                    {
                        _exclusiveControl = this;

                        if (!_edgeDragVM.IsScrollTimerStarted())
                        {
                            _edgeDragVM.StartScrollTimer(control.DataContext as GalaSoft.MvvmLight.ViewModelBase, 1000);
                        }
                    }
                    else if (_exclusiveControl != this)
                    {
                        // Another strip owns the scroll: this one takes over if its own rectangle
                        // has a smaller area than the owner's, or if the owner was entered
                        // earlier. The previous owner's timer is stopped first.
                        if (_exclusiveControl.IsNewTargetSmaller(_targetRect) ||
                            _exclusiveControl.DragEntryTimeStamp() < _dragEntryTimeStamp)
                        {
                            _exclusiveControl.CancelExclusiveControl();

                            _exclusiveControl = this;

                            if (!_edgeDragVM.IsScrollTimerStarted())
                            {
                                _edgeDragVM.StartScrollTimer(control.DataContext as GalaSoft.MvvmLight.ViewModelBase, 1000);
                            }
                        }
                    }
                }
                else
                {
                    // Leaving releases ownership only if this strip held it, but it always stops
                    // this strip's timer and clears its entry time.
                    if (_exclusiveControl == this)
                    {
                        _exclusiveControl = null;
                    }

                    _edgeDragVM.StopScrollTimer();

                    _dragEntryTimeStamp = 0;
                }
            }
        }

        private void Thumb_DragCompletedEvent (object sender, RoutedEventArgs e)
        {
            if (!_scrollEnabled)
            {
                return;
            }

            _edgeDragVM.StopScrollTimer();

            // The show message is skipped while the processing workspace is in wire mode, even
            // when the drag happened in the hardware workspace.
            if (!VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode)
            {
                // restore PropertyWindows
                //
                MessagingPayload payload = null;
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Show All Properties after drag");
            }

            if (this == _exclusiveControl)
            {
                _exclusiveControl = null;
            }

            _dragEntryTimeStamp = 0;
        }

        #endregion Event Handlers

        #region Properties

        public ACTIVE_WORKSPACE Workspace { get; set; } /* Halogen, Hardware, Processing, etc.. */

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Compares areas, not sides: a 100 by 40 target (area 4000) counts as smaller than an 80
        /// by 60 owner (area 4800).
        /// </summary>
        public bool IsNewTargetSmaller (Rect newTarget)
        {
            double oldArea = _targetRect.Width * _targetRect.Height;

            return ((newTarget.Width * newTarget.Height) < oldArea);
        }

        /// <summary>
        /// Only stops this strip's timer; the caller reassigns the static owner itself.
        /// </summary>
        public void CancelExclusiveControl ()
        {
            _edgeDragVM.StopScrollTimer();
        }

        public long DragEntryTimeStamp ()
        {
            return _dragEntryTimeStamp;
        }

        #endregion Public Methods
    }
}
