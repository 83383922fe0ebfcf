/*
 * Draws a rubber-band rectangle over a web page canvas and selects each canvas item whose layout
 * slot lies wholly inside it. The start point comes from the constructor. Each mouse move with the
 * left button down sets the end point, rebuilds the selection in the workspace view model's
 * SelectionManager and redraws. Releasing the left button or losing focus releases mouse capture
 * and removes the adorners on the canvas from its adorner layer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public class SelectionAdorner : Adorner
    {
        private Point? _startPoint;
        /// <summary>
        /// Stays null until the first move with the button pressed, so no rectangle is drawn before
        /// then.
        /// </summary>
        private Point? _endPoint;
        private Pen _rubberbandPen;

        private WebPageCanvas _webPageCanvas;
        private WebPageWorkspace_VM _webPageWorkspaceVM;

        public SelectionAdorner(WebPageCanvas webPageCanvas, WebPageWorkspace_VM webPageWorkspaceVM, Point? dragStartPoint)
            : base(webPageCanvas)
        {
            _webPageCanvas = webPageCanvas;
            _webPageWorkspaceVM = webPageWorkspaceVM;
            _startPoint = dragStartPoint;
            _rubberbandPen = new Pen(RH.Get("RFUI.Brush.Selection_Border") as Brush, 1);

            // Passing true means these handlers run even when another handler has already marked
            // the routed event handled.
            AddHandler(Adorner.MouseLeftButtonUpEvent, new MouseButtonEventHandler(SelectionAdorner_MouseLeftButtonUp), true);
            AddHandler(Adorner.LostFocusEvent, new RoutedEventHandler(SelectionAdorner_LostFocus), true);
        }

        public void CleanupAdorner()
        {
            if (IsMouseCaptured)
                ReleaseMouseCapture();
            // Removes every adorner attached to the canvas, not only this one.
            AdornerLayer parentAdornerLayer = AdornerLayer.GetAdornerLayer(_webPageCanvas);
            if (parentAdornerLayer != null)
            {
                var parentAdorners = parentAdornerLayer.GetAdorners(_webPageCanvas);
                if (parentAdorners != null)
                {
                    foreach (var adorner in parentAdorners)
                        parentAdornerLayer.Remove(adorner);
                }
            }
        }
        private void SelectionAdorner_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CleanupAdorner();
        }

        private void SelectionAdorner_LostFocus(object sender, RoutedEventArgs e)
        {
            CleanupAdorner();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Capture keeps move events arriving here while the drag continues past the canvas
                // edge.
                if (!this.IsMouseCaptured)
                    this.CaptureMouse();

                _endPoint = e.GetPosition(this);
                this.UpdateSelection();
                this.InvalidateVisual();
            }
            else
            {
                if (this.IsMouseCaptured) this.ReleaseMouseCapture();
            }
            e.Handled = true;
        }
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // without a background the OnMouseMove event would not be fired !
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));

            if (_startPoint.HasValue && _endPoint.HasValue)
                dc.DrawRectangle(RH.Get("RFUI.Brush.Selection_Fill") as Brush, _rubberbandPen, new Rect(_startPoint.Value, _endPoint.Value));
        }

        private void UpdateSelection()
        {
            // The selection is rebuilt from scratch on every move, so shrinking the band deselects
            // items that fall outside it.
            _webPageWorkspaceVM.WebPageVM.SelectionManager.DeselectAll();

            Rect rubberBand = new Rect(_startPoint.Value, _endPoint.Value);
            foreach (ContentPresenter itemContainer in _webPageCanvas.Children)
            {
                Rect itemRect = LayoutInformation.GetLayoutSlot(itemContainer);

                // Requires full containment, so partial overlap is not enough: a band of
                // (0,0,100,100) does not select a slot at (90,10,20,20), which reaches x=110.
                if (rubberBand.Contains(itemRect))
                {
                    WebPageItem_VM WebControlVM = itemContainer.Content as WebPageItem_VM;
                    if (WebControlVM != null)
                    {
                        _webPageWorkspaceVM.WebPageVM.SelectionManager.AddToSelection(WebControlVM);
                    }
                }
            }
        }
    }
}
