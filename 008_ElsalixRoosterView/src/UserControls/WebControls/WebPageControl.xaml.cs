/*
 * Code-behind for one element on the web page design surface, turning mouse input into view-model
 * calls. A preview mouse press updates the selection through the page's SelectionManager, a
 * double-click sends a message that opens the page item properties window, and the move and
 * edge-resize thumbs forward drag changes to the page view model, which acts on the selected
 * elements. Each drag handler sets IsElementMoveOrResizeInProgress on the workspace property view
 * model while changes arrive and clears it on completion. The view model is taken from DataContext
 * in OnApplyTemplate, so these handlers rely on it being set by then.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

using System.Windows.Controls.Primitives;
using Elsalix.BridaNix.Utilities;

using Elsalix.Rooster.ViewModel;


using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class WebPageControl : UserControl
    {
        private WebPageItem_VM _webPageItemVM = null;

        public WebPageControl()
        {
            InitializeComponent();

            // Registered with handledEventsToo set to true, so the double-click check still runs
            // when a child element has already marked the mouse press as handled.
            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.WebPageControl_MouseLeftButtonDown), true);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Read when the template is applied; if DataContext is not a WebPageItem_VM the field
            // stays null and double-clicks are ignored.
            _webPageItemVM = this.DataContext as WebPageItem_VM;
        }

        private void WebPageControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double-click; a single press (1) or a third
            // rapid press (3) does not open the window.
            if ((e.ClickCount == 2) && (_webPageItemVM != null))
            {
                // Handle Double-click on a Web Control to show "Web Control Page Item Properties" Window.
                MessagingPayload messagingPayload = new MessagingPayload();
                // The window gets the workspace's shared page item property view model, reached
                // through this item's page and workspace.
                messagingPayload.DataContext = _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.WebPageItemPropertyVM;
                // The string token selects the receiver, so it must match the token the properties
                // window listens for.
                VMLocator.MainStatic.OperationWinMessenger.Send(messagingPayload, "Web Controls Page Item Properties Window");

                // Marked handled only for the double-click, so ordinary presses keep routing.
                e.Handled = true;
            }
        }

        // we catch this event instead of the MouseDown mostly because we want to first check if the drag is taking place
        // also need to Ctrl key
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Either Ctrl or Shift toggles this item's membership in the selection, e.g.
            // Ctrl-clicking a selected item removes it; a plain press calls SelectItem only when
            // the item is not yet selected, so pressing an item inside a multi-selection keeps the
            // group for a move drag.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
            {
                // if either control or shift key is pressed, then perform the multiple selection
                if (_webPageItemVM.IsSelected)
                    _webPageItemVM.WebPageVM.SelectionManager.RemoveFromSelection
                        (_webPageItemVM);
                else
                    _webPageItemVM.WebPageVM.SelectionManager.AddToSelection
                        (_webPageItemVM);
            }
            else
            {
                // if no key pressed or drag going on
                // perform single selection, if not already done
                if (!_webPageItemVM.IsSelected)
                    _webPageItemVM.WebPageVM.SelectionManager.SelectItem(_webPageItemVM);
            }

            // Left unhandled so the same press still reaches the move and resize thumbs and the
            // MouseLeftButtonDown handler.
            e.Handled = false;
        }

        // drag move and size handlers
        #region drag handlers

        protected void _thumbMove_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The cursor is blanked on the dragged thumb for the length of the move.
            CursorHelper.SetOnElement(ElsalixCursorType.BlankCursor, sender as FrameworkElement);
        }
        protected void _thumbMove_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Forwarded to the page view model, which moves the selected elements together rather
            // than this control alone.
            _webPageItemVM.WebPageVM.MoveSelectedElementsByDelta(e.HorizontalChange, e.VerticalChange);
            // Set on every delta, so the flag stays true through the whole drag until the
            // completed handler clears it.
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
        }
        protected void _thumbMove_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // SizeAll restores the move cursor that was blanked when the drag started.
            CursorHelper.SetOnElement(Cursors.SizeAll, sender as FrameworkElement);
            // Signals the page view model that the move has ended, after the last delta was
            // applied.
            _webPageItemVM.WebPageVM.MoveSelectedElementsCompleted();
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;
        }
        protected void _thumbResizeLeft_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The edge value tells the page view model which side to resize; both axis changes are
            // passed whatever the edge.
            _webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.LEFT, e.HorizontalChange, e.VerticalChange);
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
        }
        protected void _thumbResizeLeft_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Left and right thumbs get the west-east cursor back, top and bottom thumbs the
            // north-south one.
            CursorHelper.SetOnElement(Cursors.SizeWE, sender as FrameworkElement);
            // Each resize completion calls the same completion method, whichever edge was dragged.
            _webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;
        }
        protected void _thumbResizeTop_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.TOP, e.HorizontalChange, e.VerticalChange);
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
        }
        protected void _thumbResizeTop_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // North-south cursor restored for the top edge, matching the bottom edge handler.
            CursorHelper.SetOnElement(Cursors.SizeNS, sender as FrameworkElement);
            _webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;
        }
        protected void _thumbResizeRight_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.RIGHT, e.HorizontalChange, e.VerticalChange);
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
        }
        protected void _thumbResizeRight_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // West-east cursor restored for the right edge, matching the left edge handler.
            CursorHelper.SetOnElement(Cursors.SizeWE, sender as FrameworkElement);
            _webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;
        }
        protected void _thumbResizeBottom_DragDelta(object sender, DragDeltaEventArgs e)
        {
            _webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.BOTTOM, e.HorizontalChange, e.VerticalChange);
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
        }
        protected void _thumbResizeBottom_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            CursorHelper.SetOnElement(Cursors.SizeNS, sender as FrameworkElement);
            _webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
            // Cleared last, after the page view model has finished the resize.
            _webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;
        }
        #endregion
    }
}
