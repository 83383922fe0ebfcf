using System;
using System.Windows;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Constants;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// Where a workspace is looked at: its scale and the offset of the view's top left corner on
    /// the workspace (in workspace units), kept inside the workspace's boundary. The bird's-eye
    /// view shows the whole boundary at BE_ScaleFactor with the view rectangle (VR) on it: panning
    /// or resizing that rectangle pans or zooms the workspace.
    /// </summary>
    public class NavigationManager_VM : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// A button nudge or a line moves the view by this many screen pixels.
        /// </summary>
        private const double _nudgeStep = 20.0;

        private readonly double _borderX;
        private readonly double _borderY;
        private double _scaleFactor = NavigationConstants.Default_ScaleFactor;
        private Size _workspaceBoundarySize = new Size(0, 0);
        private Size _viewportSize = new Size(0, 0);
        private Size _beSize = new Size(0, 0);
        private Point _offset = new Point(0, 0);
        #endregion

        public NavigationManager_VM(double borderX, double borderY)
        {
            _borderX = borderX;
            _borderY = borderY;
        }

        #region Properties
        /// <summary>
        /// The workspace's scale, held between NavigationConstants' minimum and maximum.
        /// </summary>
        public double WS_ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                _scaleFactor = Math.Max(NavigationConstants.Min_ScaleFactor, Math.Min(NavigationConstants.Max_ScaleFactor, value));
                RaisePropertyChanged("WS_ScaleFactor");
                setOffset(_offset);
            }
        }

        /// <summary>
        /// The size of the whole workspace, in workspace units.
        /// </summary>
        public Size WorkspaceBoundarySize
        {
            get { return _workspaceBoundarySize; }
            set
            {
                _workspaceBoundarySize = value;
                RaisePropertyChanged("WorkspaceBoundarySize");
                RaisePropertyChanged("BE_ScaleFactor");
                setOffset(_offset);
            }
        }

        /// <summary>
        /// The size of the view on the workspace, in screen pixels.
        /// </summary>
        public Size ViewportSize
        {
            get { return _viewportSize; }
            set
            {
                _viewportSize = value;
                RaisePropertyChanged("ViewportSize");
                setOffset(_offset);
            }
        }

        /// <summary>
        /// The size of the bird's-eye view, in screen pixels.
        /// </summary>
        public Size BE_Size
        {
            get { return _beSize; }
            set
            {
                _beSize = value;
                RaisePropertyChanged("BE_Size");
                RaisePropertyChanged("BE_ScaleFactor");
                RaisePropertyChanged("VR");
            }
        }

        /// <summary>
        /// The workspace's top left corner in view, in workspace units.
        /// </summary>
        public Point WS_Offset
        {
            get { return _offset; }
            set { setOffset(value); }
        }

        /// <summary>
        /// Bird's-eye pixels per workspace unit: the whole boundary fits the bird's-eye view.
        /// </summary>
        public double BE_ScaleFactor
        {
            get
            {
                if (_workspaceBoundarySize.Width <= 0 || _workspaceBoundarySize.Height <= 0)
                {
                    return 0;
                }
                return Math.Min(_beSize.Width / _workspaceBoundarySize.Width, _beSize.Height / _workspaceBoundarySize.Height);
            }
        }

        /// <summary>
        /// The view rectangle on the bird's-eye view.
        /// </summary>
        public Rect VR
        {
            get
            {
                double be = BE_ScaleFactor;
                return new Rect(_offset.X * be, _offset.Y * be, visibleWidth * be, visibleHeight * be);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Back to the default scale, at the workspace's top left corner.
        /// </summary>
        public void ResetWorkspace()
        {
            _scaleFactor = NavigationConstants.Default_ScaleFactor;
            RaisePropertyChanged("WS_ScaleFactor");
            setOffset(new Point(0, 0));
        }

        /// <summary>
        /// Moves the view: a nudge or a line by a step, a page by the view's size, home and end to
        /// the boundary's edge in that direction.
        /// </summary>
        public void PanWorkspace(MOVE_DIRECTION direction, MOVE_TYPE moveType)
        {
            double stepX, stepY;
            switch (moveType)
            {
                case MOVE_TYPE.PAGE:
                    stepX = visibleWidth;
                    stepY = visibleHeight;
                    break;
                case MOVE_TYPE.HOME:
                case MOVE_TYPE.END:
                    stepX = _workspaceBoundarySize.Width;
                    stepY = _workspaceBoundarySize.Height;
                    break;
                default:
                    stepX = stepY = _nudgeStep / _scaleFactor;
                    break;
            }
            switch (direction)
            {
                case MOVE_DIRECTION.NORTH:
                    setOffset(new Point(_offset.X, _offset.Y - stepY));
                    break;
                case MOVE_DIRECTION.SOUTH:
                    setOffset(new Point(_offset.X, _offset.Y + stepY));
                    break;
                case MOVE_DIRECTION.EAST:
                    setOffset(new Point(_offset.X + stepX, _offset.Y));
                    break;
                case MOVE_DIRECTION.WEST:
                    setOffset(new Point(_offset.X - stepX, _offset.Y));
                    break;
            }
        }

        /// <summary>
        /// The view rectangle dragged on the bird's-eye view by the delta (bird's-eye pixels).
        /// </summary>
        public void PanVR(Point topLeftBasedDelta)
        {
            double be = BE_ScaleFactor;
            if (be > 0)
            {
                setOffset(new Point(_offset.X + topLeftBasedDelta.X / be, _offset.Y + topLeftBasedDelta.Y / be));
            }
        }

        /// <summary>
        /// The view rectangle's lower right corner dragged by the delta: a larger rectangle shows
        /// more of the workspace, at a smaller scale.
        /// </summary>
        public void ResizeVR(Point topLeftBasedDelta)
        {
            double be = BE_ScaleFactor;
            if (be > 0 && _viewportSize.Width > 0)
            {
                double width = visibleWidth + topLeftBasedDelta.X / be;
                if (width > 0)
                {
                    WS_ScaleFactor = _viewportSize.Width / width;
                }
            }
        }

        /// <summary>
        /// Centres the view on a point of the bird's-eye view.
        /// </summary>
        public void CenterOnBEPosition(Point position)
        {
            double be = BE_ScaleFactor;
            if (be > 0)
            {
                setOffset(new Point(position.X / be - visibleWidth / 2, position.Y / be - visibleHeight / 2));
            }
        }
        #endregion

        #region Private Methods
        private double visibleWidth
        {
            get { return _viewportSize.Width / _scaleFactor; }
        }

        private double visibleHeight
        {
            get { return _viewportSize.Height / _scaleFactor; }
        }

        /// <summary>
        /// The offset, kept so that the view stays on the boundary and its border.
        /// </summary>
        private void setOffset(Point offset)
        {
            double maxX = Math.Max(-_borderX, _workspaceBoundarySize.Width + _borderX - visibleWidth);
            double maxY = Math.Max(-_borderY, _workspaceBoundarySize.Height + _borderY - visibleHeight);
            _offset = new Point(Math.Max(-_borderX, Math.Min(maxX, offset.X)), Math.Max(-_borderY, Math.Min(maxY, offset.Y)));
            RaisePropertyChanged("WS_Offset");
            RaisePropertyChanged("VR");
        }
        #endregion
    }
}
