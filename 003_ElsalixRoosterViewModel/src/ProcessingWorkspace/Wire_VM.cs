/*
 * View model for a model Wire that owns the view models of its two ends. It mirrors the model's
 * Valid, Connected, X and Y values through property observers held in fields. Model coordinates
 * are in grid units and are converted to pixels. The wire's own XPixelPos/YPixelPos is the
 * top-left minimum of both ends, and each end's pixel position is stored relative to that corner
 * plus half a grid unit. Every change to an end's position comes back through
 * UpdateBezierControlPoints, which recomputes both control points.
 */
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using System;
    using System.Windows;
    using Model;

    public class Wire_VM : BaseProcessingItem_VM
    {
        private Wire _wire;

        private ElsalixFrame.MVVM.PropertyObserver<Wire> _observerWire;
        private ElsalixFrame.MVVM.PropertyObserver<EndPoint> _observerEndPoint1;
        private ElsalixFrame.MVVM.PropertyObserver<EndPoint> _observerEndPoint2;

        private bool _isValid = false;

        public Wire_VM(Wire wire)
        {
            this._wire = wire;

            // Both end view models must exist before setXPositions/setYPositions, because those
            // write both ends. Each write also triggers UpdateBezierControlPoints, which reads
            // both ends.
            this.IsValid = _wire.Valid;
            this.EndPoint1VM = new EndPoint_VM(_wire.End1, this);
            this.EndPoint2VM = new EndPoint_VM(_wire.End2, this);

            this.EndPoint1VM.IsConnected = _wire.End1.Connected;
            this.EndPoint2VM.IsConnected = _wire.End2.Connected;

            setXPositions(ProcessingUtil.GridUnitsToPixels(_wire.End1.X), ProcessingUtil.GridUnitsToPixels(_wire.End2.X));
            setYPositions(ProcessingUtil.GridUnitsToPixels(_wire.End1.Y), ProcessingUtil.GridUnitsToPixels(_wire.End2.Y));

            _observerWire = new ElsalixFrame.MVVM.PropertyObserver<Wire>(_wire)
                .RegisterHandler(n => n.Valid, n =>
                {
                    this.IsValid = n.Valid;
                });

            // The X and Y handlers reread the other end from _wire, so both ends are always
            // repositioned together against the new minimum.
            _observerEndPoint1 = new ElsalixFrame.MVVM.PropertyObserver<EndPoint>(_wire.End1)
                .RegisterHandler(n => n.Connected, n =>
                {
                    this.EndPoint1VM.IsConnected = n.Connected;
                })
                .RegisterHandler(n => n.X, n =>
                {
                    setXPositions(ProcessingUtil.GridUnitsToPixels(n.X), ProcessingUtil.GridUnitsToPixels(_wire.End2.X));
                })
                .RegisterHandler(n => n.Y, n =>
                {
                    setYPositions(ProcessingUtil.GridUnitsToPixels(n.Y), ProcessingUtil.GridUnitsToPixels(_wire.End2.Y));
                });

            _observerEndPoint2 = new ElsalixFrame.MVVM.PropertyObserver<EndPoint>(_wire.End2)
                .RegisterHandler(n => n.Connected, n =>
                {
                    this.EndPoint2VM.IsConnected = n.Connected;
                })
                .RegisterHandler(n => n.X, n =>
                {
                    setXPositions(ProcessingUtil.GridUnitsToPixels(_wire.End1.X), ProcessingUtil.GridUnitsToPixels(n.X));
                })
                .RegisterHandler(n => n.Y, n =>
                {
                    setYPositions(ProcessingUtil.GridUnitsToPixels(_wire.End1.Y), ProcessingUtil.GridUnitsToPixels(n.Y));
                });
        }

        public bool IsMatch(Wire wire)
        {
            if (_wire != wire)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the given model end belongs to neither end of this wire.
        /// </summary>
        public EndPoint_VM GetMatchingEndPoint(EndPoint endPoint)
        {
            EndPoint_VM endPointVM = null;

            if (_wire.End1 == endPoint)
            {
                endPointVM = EndPoint1VM;
            }
            else if (_wire.End2 == endPoint)
            {
                endPointVM = EndPoint2VM;
            }
            return endPointVM;
        }

        public void UpdateBezierControlPoints()
        {
            // The control point of end 1 is shifted right and that of end 2 shifted left by the
            // same offset, with Y unchanged. The curve therefore leaves end 1 and enters end 2
            // horizontally.
            double bezierControlOffset = ProcessingUtil.CalculateBezierControlOffset(
                EndPoint1VM.Position_PU, EndPoint2VM.Position_PU);

            EndPoint1VM.BezierControlPosition_PU = new Point(
                EndPoint1VM.Position_PU.X + bezierControlOffset, EndPoint1VM.Position_PU.Y);
            EndPoint2VM.BezierControlPosition_PU = new Point(
                EndPoint2VM.Position_PU.X - bezierControlOffset, EndPoint2VM.Position_PU.Y);
        }

        public Wire Wire
        {
            get { return _wire; }
        }

        public EndPoint_VM EndPoint1VM
        {
            get;
            private set;
        }

        public EndPoint_VM EndPoint2VM
        {
            get;
            private set;
        }

        public int Width_GridUnits
        {
            get
            {
                // Uses the absolute pixel difference, so the order of the ends does not matter.
                double xDelta = Math.Abs(EndPoint1VM.XPixelPos - EndPoint2VM.XPixelPos);
                return ProcessingUtil.PixelsToGridUnits(xDelta);
            }
        }

        public int Height_GridUnits
        {
            get
            {
                double yDelta = Math.Abs(EndPoint1VM.YPixelPos - EndPoint2VM.YPixelPos);
                return ProcessingUtil.PixelsToGridUnits(yDelta);
            }
        }

        public bool IsValid
        {
            get
            {
                return _isValid;
            }

            set
            {
                if (value != _isValid)
                {
                    _isValid = value;
                    this.RaisePropertyChanged("IsValid");
                }
            }
        }

        #region private methods
        /// <summary>
        /// For example, x1 = 200 and x2 = 80 put the wire at X 80, end 1 at 120 plus half a grid
        /// unit, and end 2 at half a grid unit.
        /// </summary>
        private void setXPositions(double x1, double x2)
        {
            this.XPixelPos = Math.Min(x1, x2);
            EndPoint1VM.XPixelPos = x1 - this.XPixelPos + ProcessingUtil.GetGridUnits_Half();
            EndPoint2VM.XPixelPos = x2 - this.XPixelPos + ProcessingUtil.GetGridUnits_Half();
        }

        /// <summary>
        /// Same scheme as setXPositions, applied to the vertical axis.
        /// </summary>
        private void setYPositions(double y1, double y2)
        {
            this.YPixelPos = Math.Min(y1, y2);
            EndPoint1VM.YPixelPos = y1 - this.YPixelPos + ProcessingUtil.GetGridUnits_Half();
            EndPoint2VM.YPixelPos = y2 - this.YPixelPos + ProcessingUtil.GetGridUnits_Half();
        }
        #endregion
    }
}
