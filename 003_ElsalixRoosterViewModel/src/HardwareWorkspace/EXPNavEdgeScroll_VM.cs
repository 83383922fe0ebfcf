using System;
using System.Windows.Controls;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// The top or bottom edge of the expansion navigator: while the mouse stays on it, the
    /// navigator's list scrolls that way, a line each tick after a first delay.
    /// </summary>
    public class EXPNavEdgeScroll_VM : ViewModelBase
    {
        private const int _repeatMilliseconds = 100;

        private readonly ScrollViewer _scrollViewer;
        private readonly DispatcherTimer _timer = new DispatcherTimer();

        public EXPNavEdgeScroll_VM(ScrollViewer scrollViewer, MOVE_DIRECTION moveDirection)
        {
            _scrollViewer = scrollViewer;
            MoveDirection = moveDirection;
            _timer.Tick += timer_Tick;
        }

        public MOVE_DIRECTION MoveDirection { get; private set; }

        public void StartScrollTimer(int delayMilliseconds)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(delayMilliseconds);
            _timer.Start();
        }

        public void StopScrollTimer()
        {
            _timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(_repeatMilliseconds);
            if (MoveDirection == MOVE_DIRECTION.NORTH)
            {
                _scrollViewer.LineUp();
            }
            else
            {
                _scrollViewer.LineDown();
            }
        }
    }
}
