using System;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// An edge of a workspace: while the mouse or a dragged item stays on it, a timer pans the
    /// workspace that way, after a first delay and then each tick, until it is stopped.
    /// </summary>
    public class EdgeDrag_VM : ViewModelBase
    {
        #region Fields
        private const int _repeatMilliseconds = 50;

        private readonly NavigationManager_VM _navigationManagerVM;
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        #endregion

        public EdgeDrag_VM(NavigationManager_VM navigationManagerVM, MOVE_DIRECTION moveDirectionVert, MOVE_DIRECTION moveDirectionHorz)
        {
            _navigationManagerVM = navigationManagerVM;
            MoveDirection_Vert = moveDirectionVert;
            MoveDirection_Horz = moveDirectionHorz;
            _timer.Tick += timer_Tick;
        }

        #region Properties
        /// <summary>
        /// NORTH, SOUTH or NONE.
        /// </summary>
        public MOVE_DIRECTION MoveDirection_Vert { get; private set; }

        /// <summary>
        /// EAST, WEST or NONE.
        /// </summary>
        public MOVE_DIRECTION MoveDirection_Horz { get; private set; }

        /// <summary>
        /// The item dragged onto the edge, if any; it stays under the mouse while the workspace
        /// moves beneath it.
        /// </summary>
        public ViewModelBase DraggedItem { get; private set; }
        #endregion

        #region Public Methods
        public void StartScrollTimer(int delayMilliseconds)
        {
            StartScrollTimer(null, delayMilliseconds);
        }

        public void StartScrollTimer(ViewModelBase draggedItem, int delayMilliseconds)
        {
            DraggedItem = draggedItem;
            _timer.Interval = TimeSpan.FromMilliseconds(delayMilliseconds);
            _timer.Start();
        }

        public void StopScrollTimer()
        {
            _timer.Stop();
            DraggedItem = null;
        }

        public bool IsScrollTimerStarted()
        {
            return _timer.IsEnabled;
        }
        #endregion

        private void timer_Tick(object sender, EventArgs e)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(_repeatMilliseconds);
            if (MoveDirection_Vert != MOVE_DIRECTION.NONE)
            {
                _navigationManagerVM.PanWorkspace(MoveDirection_Vert, MOVE_TYPE.LINE);
            }
            if (MoveDirection_Horz != MOVE_DIRECTION.NONE)
            {
                _navigationManagerVM.PanWorkspace(MoveDirection_Horz, MOVE_TYPE.LINE);
            }
        }
    }
}
