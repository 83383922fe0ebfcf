/*
 * Connects a bird's-eye navigation panel to the NavigationManager_VM in its DataContext: it
 * reports the panel's size and turns thumb drags and clicks into resize, pan and center calls on
 * that view model. Each of those calls is skipped when the DataContext is not a
 * NavigationManager_VM. Both drag kinds follow one pattern: the first delta of a drag sends a hide
 * message to the property windows, and completion sends a show message and clears that drag's
 * flag. The pan thumb's cursor switches between ready and drag as the template is applied, a drag
 * starts and a drag completes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.View.UserControls
{
    public partial class BirdsEyeNavControl : UserControl
    {
        #region Constructors and Initializers

        public BirdsEyeNavControl()
        {
            InitializeComponent();
            // The size is pushed again whenever a new view model arrives, because the container
            // may already have its final size, and SizeChanged fires only when the size changes.
            DataContextChanged += (sender, e) => updateBESize();
        }

        /// <summary>
        /// The navigation manager learns the bird's-eye view's size, that its scale follows.
        /// </summary>
        private void updateBESize()
        {
            NavigationManager_VM navMgrVM = this.DataContext as NavigationManager_VM;
            if (navMgrVM != null)
            {
                // ActualWidth and ActualHeight are zero before the first layout pass, so a call
                // made then reports an empty size; BE_Container_SizeChanged sends the real size
                // once layout runs.
                navMgrVM.BE_Size = new Size(BE_Container.ActualWidth, BE_Container.ActualHeight);
            }
        }

        #endregion Constructors and Initializers

        #region Event Handlers

        /// <summary>
        /// True from the first DragDelta of a resize drag until DragCompleted, so the hide message
        /// goes out once per drag rather than on every delta.
        /// </summary>
        private bool _isResizeThumbDragStarted = false;

        private void BE_Container_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            updateBESize();
        }

        /// <summary>
        /// Sends the resize to the view model; the thumb follows the view rectangle's lower right
        /// corner through its bindings.
        /// </summary>
        private void VR_ResizeThumb_DragDelta (object sender, DragDeltaEventArgs e)
        {
            NavigationManager_VM navMgrVM = this.DataContext as NavigationManager_VM;

            if (navMgrVM != null)
            {
                // ResizeVR receives the thumb's horizontal and vertical change unchanged, packed
                // into a Point.
                Point topLeftBasedDelta = new Point(e.HorizontalChange, e.VerticalChange);

                navMgrVM.ResizeVR(topLeftBasedDelta);
            }

            if (!_isResizeThumbDragStarted)
            {
                _isResizeThumbDragStarted = true;

                // hide PropertyWindows
                //
                MessagingPayload payload = null;
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Hide All Properties during drag");
            }
        }

        /// <summary>
        /// This runs even when no delta occurred, so pressing and releasing the thumb without
        /// moving it still sends the show message.
        /// </summary>
        private void VR_ResizeThumb_DragCompleted (object sender, DragCompletedEventArgs e)
        {
            _isResizeThumbDragStarted = false;

            // restore PropertyWindows
            //
            MessagingPayload payload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Show All Properties after drag");
        }

        #region VR_PanThumb EventHandlers

        /// <summary>
        /// Pan counterpart of the resize flag; the two are kept apart, so each drag kind hides the
        /// property windows on its own first delta.
        /// </summary>
        private bool _isPanThumbDragStarted = false;

        private void VR_PanThumb_DragDelta (object sender, DragDeltaEventArgs e)
        {
            NavigationManager_VM navMgrVM = this.DataContext as NavigationManager_VM;

            if (navMgrVM != null)
            {
                Point topLeftBasedDelta = new Point(e.HorizontalChange, e.VerticalChange);

                navMgrVM.PanVR(topLeftBasedDelta);
            }

            if (!_isPanThumbDragStarted)
            {
                _isPanThumbDragStarted = true;

                // hide PropertyWindows
                //
                MessagingPayload payload = null;
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Hide All Properties during drag");
            }
        }

        private void VR_PanThumb_DragCompleted (object sender, DragCompletedEventArgs e)
        {
            _isPanThumbDragStarted = false;

            // Puts back the ready cursor that OnApplyTemplate set and VR_PanThumb_OnDragStarted
            // replaced with the drag cursor.
            CursorHelper.SetOnElement(ElsalixCursorType.CursorReady, sender as Thumb);

            // restore PropertyWindows
            //
            MessagingPayload payload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Show All Properties after drag");
        }

        #endregion VR_PanThumb EventHandlers

        private void BE_Container_MouseLeftButtonUp (object sender, MouseButtonEventArgs e)
        {
            FrameworkElement source = e.Source as FrameworkElement;
            NavigationManager_VM navMgrVM = this.DataContext as NavigationManager_VM;

            if (navMgrVM != null)
            {
                // The point is measured relative to the element that raised the event, which may
                // be a child of BE_Container rather than the container itself.
                Point cursorPos = e.GetPosition(source);

                navMgrVM.CenterOnBEPosition(cursorPos);
            }
        }

        #endregion Event Handlers

        #region UI Virtual Method Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // set the cursor on the inner Thumb
            //
            Thumb thumb = ControlHelper.FindChild<Thumb>(this, "VR_PanThumb");

            // A null result from the search by the name VR_PanThumb leaves the cursor unchanged.
            if (thumb != null)
            {
                CursorHelper.SetOnElement(ElsalixCursorType.CursorReady, thumb);
            }
        }

        #endregion UI Virtual Method Overrides

        #region Event Handlers

        private void VR_PanThumb_OnDragStarted (object sender, DragStartedEventArgs e)
        {
            CursorHelper.SetOnElement(ElsalixCursorType.CursorDrag, sender as Thumb);
        }

        #endregion Event Handlers
    }
}
