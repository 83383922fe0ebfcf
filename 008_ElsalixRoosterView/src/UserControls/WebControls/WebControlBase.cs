/*
 * Base user control for items placed on the web page design surface. Each instance is tied to one
 * page item view model, which must be assigned through WebPageItemVM before any input arrives. A
 * mouse press first updates the page's selection. Drag handlers wired to the move and resize
 * thumbs then pass the thumb's change to the page view model, which acts on the whole selection.
 * During a drag the property view's move-or-resize flag is held true; on completion the cursor is
 * reset, the page view model is told the operation ended, the flag is cleared and the containing
 * Canvas is re-measured.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
	public class WebControlBase : UserControl
	{
		/// <summary>
		/// Null until assigned through WebPageItemVM; every handler below dereferences it without a
		/// check.
		/// </summary>
		private WebPageItem_VM _webPageItemVM = null;

		public WebPageItem_VM WebPageItemVM
		{
			get { return _webPageItemVM; }
			set { _webPageItemVM = value; }
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);

			// Ctrl or Shift toggles this item in or out of the selection and leaves the other
			// selected items as they are.
			if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
			{
				if (_webPageItemVM.IsSelected)
				{
					_webPageItemVM.WebPageVM.SelectionManager.RemoveFromSelection(_webPageItemVM);
				}
				else
				{
					_webPageItemVM.WebPageVM.SelectionManager.AddToSelection(_webPageItemVM);
				}
			}
			else if (!_webPageItemVM.IsSelected)
			{
				// A plain press on an unselected item selects it through SelectItem. A plain press
				// on an already selected item changes nothing, so a following drag moves the whole
				// existing selection.
				_webPageItemVM.WebPageVM.SelectionManager.SelectItem(_webPageItemVM);
			}

			// Leaving the preview event unhandled lets the press continue to the thumbs and child
			// controls, so one click can both set the selection and start a drag.
			e.Handled = false;
		}

		protected void _thumbMove_DragStarted(object sender, DragStartedEventArgs e)
		{
			// Only the move thumb swaps in the dragging cursor when its drag begins; the resize
			// thumbs have no start handler here.
			CursorHelper.SetOnElement(ElsalixCursorType.DraggingUiElement, sender as FrameworkElement);
        }

		protected void _thumbMove_DragDelta(object sender, DragDeltaEventArgs e)
		{
			// The change goes to the page view model rather than to this item, so every selected
			// element is moved by the same amount.
			_webPageItemVM.WebPageVM.MoveSelectedElementsByDelta(e.HorizontalChange, e.VerticalChange);
			// Set again on each delta, so the flag stays true for the whole drag.
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
		}

		protected void _thumbMove_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			// Restores the move cursor that applies while the mouse rests on the thumb.
			CursorHelper.SetOnElement(Cursors.SizeAll, sender as FrameworkElement);
			_webPageItemVM.WebPageVM.MoveSelectedElementsCompleted();
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;

            // Makes the containing Canvas run its measure pass again so its size follows the moved
            // elements, as WebPageCanvas's MeasureOverride grows to fit its children.
            invalidateCanvasMeasure(sender as FrameworkElement);
        }

		protected void _thumbResizeLeft_DragDelta(object sender, DragDeltaEventArgs e)
		{
			// The edge tells the view model which side of the selected elements is being dragged;
			// both axis changes are passed whatever the edge.
			_webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.LEFT, e.HorizontalChange, e.VerticalChange);
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
		}

		protected void _thumbResizeLeft_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			// Left and right handles reset to the horizontal sizing cursor; top and bottom handles
			// reset to the vertical one.
			CursorHelper.SetOnElement(Cursors.SizeWE, sender as FrameworkElement);
			_webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;

			invalidateCanvasMeasure(sender as FrameworkElement);
		}

		protected void _thumbResizeTop_DragDelta(object sender, DragDeltaEventArgs e)
		{
			_webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.TOP, e.HorizontalChange, e.VerticalChange);
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
		}

		protected void _thumbResizeTop_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			CursorHelper.SetOnElement(Cursors.SizeNS, sender as FrameworkElement);
			_webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;

			invalidateCanvasMeasure(sender as FrameworkElement);
		}

		protected void _thumbResizeRight_DragDelta(object sender, DragDeltaEventArgs e)
		{
			_webPageItemVM.WebPageVM.SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE.RIGHT, e.HorizontalChange, e.VerticalChange);
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = true;
		}

		protected void _thumbResizeRight_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			CursorHelper.SetOnElement(Cursors.SizeWE, sender as FrameworkElement);
			_webPageItemVM.WebPageVM.SizeSelectedElementsCompleted();
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;

			invalidateCanvasMeasure(sender as FrameworkElement);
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
			_webPageItemVM.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.IsElementMoveOrResizeInProgress = false;

			invalidateCanvasMeasure(sender as FrameworkElement);
		}

        /// <summary>
        /// Does nothing when the sender is not a FrameworkElement, because the cast yields null, or
        /// when no Canvas ancestor is found.
        /// </summary>
        private void invalidateCanvasMeasure(FrameworkElement control)
        {
            if (control != null)
            {
                Canvas c = control.GetVisualAncestor<Canvas>();
                if (c != null)
                {
                    c.InvalidateMeasure();
                }
            }
       }
	}
}
