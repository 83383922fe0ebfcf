using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
	/// <summary>
	/// Canvas for the page items that grows to cover its content and starts rubber-band selection
	/// from empty-area presses.
	/// </summary>
	public class WebPageCanvas : Canvas
	{
		private bool _loadedEventCalled = false;
		private Point? _rubberbandSelectionStartPoint = null;

		private double _defaultPayloadWidth = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X;
		private double _defaultPayloadHeight = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y;

		private double _maxCanvasX = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X;
		private double _maxCanvasY = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y;

		/// <summary>
		/// Constructor
		/// </summary>
		public WebPageCanvas()
		{
			this.Loaded += new RoutedEventHandler(WebPageCanvas_Loaded);
		}

		/// <summary>
		/// Perform initialization needed after Loaded event is called.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WebPageCanvas_Loaded(object sender, RoutedEventArgs e)
		{
            // Runs on every Loaded, ahead of the guard below, so the size is worked out again each
            // time the canvas is shown once more.
            this.InvalidateMeasure();

            // Don't perform this method more than once.
			if (_loadedEventCalled)
			{
				return;
			}
			_loadedEventCalled = true;
		}

		/// <summary>
		/// Override MouseDown event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			base.OnMouseDown(e);

			// Only presses on the canvas itself count; presses on an item have Source set to that
			// item.
			if (e.Source == this)
			{
				// Clicked on empty canvas area => DESELECT ALL
				// Prepare rubberband selection on mouse-down position
				_rubberbandSelectionStartPoint = e.GetPosition(this);

				// Retrieve the control from within which this canvas is used.
				FrameworkElement fe = e.Source as FrameworkElement;

                if ( fe != null )
                {
                    WebPageWorkspace_VM webPageWorkspaceVM = fe.DataContext as WebPageWorkspace_VM;

                    if ( webPageWorkspaceVM != null )
                    {
                        webPageWorkspaceVM.WebPageVM.SelectionManager.DeselectAll();
                    }
                }
			}
		}

		/// <summary>
		/// Override MouseMove method.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Releasing the left button ends any pending rubber-band, even when the release
			// happened outside the canvas.
			if (e.LeftButton != MouseButtonState.Pressed)
			{
				_rubberbandSelectionStartPoint = null;
			}

			if (_rubberbandSelectionStartPoint != null)
			{
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

                if (layer != null)
                {
                    Adorner[] adorners = layer.GetAdorners(this);

                    // Adds an adorner only when the canvas has none yet, so repeated moves do not
                    // stack several selection rectangles.
                    if ( adorners == null )
                    {
                        FrameworkElement fe = e.Source as FrameworkElement;

                        if ( fe != null )
                        {
                            WebPageWorkspace_VM webPageWorkspaceVM = fe.DataContext as WebPageWorkspace_VM;

                            if ( webPageWorkspaceVM != null )
                            {
                                SelectionAdorner sa = new SelectionAdorner(this, webPageWorkspaceVM, _rubberbandSelectionStartPoint);
                                if ( sa != null )
                                {
                                    layer.Add(sa);
                                }
                            }
                        }
                    }
                }
			}

			// Marked handled on every move, not only during a rubber-band.
			e.Handled = true;
		}

		/// <summary>
		/// Adjust size of this canvas based on contents in the canvas.
		/// </summary>
		/// <param name="constraint"></param>
		/// <returns></returns>
		protected override Size MeasureOverride(Size constraint)
		{
            // Ensure constraint size is reasonable.
			constraint.Width = double.IsInfinity(constraint.Width) ? 10000 : constraint.Width;
			// An infinite constraint, as inside a ScrollViewer, is replaced by 10000 so children
			// measure against a finite size.
			constraint.Height = double.IsInfinity(constraint.Height) ? 10000 : constraint.Height;

			Size size;

			if (this.InternalChildren.Count > 0)
			{
				// Start at the largest values so the first child sets the minimum; minX and minY
				// are tracked but not used in the result.
				double minX = _maxCanvasX;
				double minY = _maxCanvasY;
				double maxX = 0.0;
				double maxY = 0.0;

                double x, y;
                Size desiredSize;

				foreach (UIElement element in this.InternalChildren)
				{
					x = GetLeft(element);
					y = GetTop(element);

					// Amount of top-left offset, this can be positive or negative
					x = double.IsNaN(x) ? 0.0 : x;
					// A child without Canvas.Left or Canvas.Top is placed at 0.
					y = double.IsNaN(y) ? 0.0 : y;

					// Track smallest top-left offsets
					if (x < minX)
					{
						minX = x;
					}
					if (y < minY)
					{
						minY = y;
					}

					element.Measure(constraint);
					desiredSize = element.DesiredSize;

					// Track size of element and bottom-right offset
					if (!double.IsNaN(desiredSize.Width) && !double.IsNaN(desiredSize.Height))
					{
						// The far edge is position plus desired size, e.g. Left 900 with width 200
						// reaches 1100.
						maxX = Math.Max(maxX, x + desiredSize.Width);
						maxY = Math.Max(maxY, y + desiredSize.Height);
					}
				}

                // Never smaller than the default payload size; it grows only when content reaches
                // past it.
                size = new Size(Math.Max(maxX, _defaultPayloadWidth), Math.Max(maxY, _defaultPayloadHeight));
            }
			else
			{
				size = new Size(_defaultPayloadWidth, _defaultPayloadHeight);
			}

			return size;
		}
	}
}
