using System.Linq;

using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls {
    /// <summary>
    /// Interaction logic for WireControl.xaml
    /// </summary>
    public partial class WireControl : UserControl {
        /// <summary>
        /// Set once in the Loaded handler from the DataContext; every handler below dereferences
        /// it, so none of them may run before the control has loaded with a Wire_VM as its
        /// DataContext.
        /// </summary>
        private Wire_VM _wireVM;
        /// <summary>
        /// Null if this control is not inside a ProcessingCanvas; the endpoint drag handlers call
        /// it without a check, so they only work once the control sits in a canvas.
        /// </summary>
        private ProcessingCanvas _processingCanvas;
        /// <summary>
        /// Shared by both endpoint thumbs. It is set only by a DragDelta, so a press and release
        /// with no movement leaves it false, and the PreviewMouseUp handlers then treat the gesture
        /// as a click.
        /// </summary>
        private bool _isDragInProgress = false;
        /// <summary>
        /// Loaded can fire again each time the control re-enters the visual tree, so this guard
        /// keeps the DataContext cast and the ancestor search to the first load.
        /// </summary>
        private bool _loadedEventCalled = false;

        public WireControl() {
            InitializeComponent();
            Loaded += WireControl_Loaded;

            // Cursors
            CursorHelper.SetOnElement(ElsalixCursorType.PanReady, _dragWireThumb);
            // The two endpoint thumbs share the hand cursors, and each is swapped to the clicked
            // form while its end is being dragged.
            CursorHelper.SetOnElement(ElsalixCursorType.HandReady, _dragEndPoint1Thumb);
            CursorHelper.SetOnElement(ElsalixCursorType.HandReady, _dragEndPoint2Thumb);
        }

        /// <summary>
        /// A lot of code is being loaded here because the full WireControl is not rendered right away,
        /// it is only rendered on screen after the node is within the visible region the processing canvas (ZoomPanControl).
        /// </summary>
        void WireControl_Loaded(object sender, RoutedEventArgs e) {
            if (_loadedEventCalled) {
                return;
            }

            // Only call this code once.
            _loadedEventCalled = true;

            // A direct cast, so a DataContext that is not a Wire_VM throws here instead of failing
            // later in a handler. If it is still null at this point, the handlers fail on first
            // use.
            _wireVM = (Wire_VM)DataContext;

            // Found by walking the visual parents, which only works once the control is in the
            // tree, so this cannot move into the constructor.
            _processingCanvas = getProcessingCanvas(this);
        }

        /// <summary>
        /// The drag thumb for the whole wire has started dragging.
        /// </summary>
        private void DragWireThumb_DragStarted(object sender, DragStartedEventArgs e) {
            // If this node is selected, change the cursor to clicked, and also execute start group-move.
            if (_wireVM.IsSelected) {
                // The clicked cursor is shown only when the wire is selected, because an
                // unselected wire does not move.
                CursorHelper.SetOnElement(ElsalixCursorType.PanClicked, _dragWireThumb);

                // The selection is set in PreviewMouseDown, before the drag starts, so a plain
                // click on an unselected wire has already selected it by now.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartMovingSelectedItems();
                // The group-move code will take care of the move for this node.
            }
        }

        /// <summary>
        /// The drag thumb for the whole wire has completed the drag.
        /// </summary>
        private void DragWireThumb_DragCompleted(object sender, DragCompletedEventArgs e) {
            // Change the cursor back to normal, and also stop group-move if this node is selected.
            CursorHelper.SetOnElement(ElsalixCursorType.PanReady, _dragWireThumb);

            // The cursor is reset unconditionally, but the group move is only stopped for a
            // selected wire. This pairs with the start call, provided selection does not change
            // during the drag.
            if (_wireVM.IsSelected) {
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StopMovingSelectedItems();
                // The group-move code will take care of the move for this node.
            }
        }

        /// <summary>
        /// The drag thumb for the whole wire has moved during the drag.
        /// </summary>
        private void DragWireThumb_DragDelta(object sender, DragDeltaEventArgs e) {
            // If this node is selected, execute code for group node move.
            if (_wireVM.IsSelected) {
                // The raw thumb deltas go to the workspace, which moves every selected item. This
                // wire is not moved on its own here.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.MoveSelectedItemsByDelta(e.HorizontalChange, e.VerticalChange);
            }
        }

        /// <summary>
        /// The drag thumb for the whole wire is pressed. Handle selection for the whole wire.
        /// If shift or ctrl is held down, toggle the selection of the wire.
        /// If neither is held done, clear the current selection (even if nothing is selected),
        /// and select the wire.
        /// </summary>
        private void DragWireThumb_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // In order for the right-click context menu to open, I have to make sure that the SelectionManager doesn't remove this node from the selection.
            // If shift or control is held while clicking, I toggle the selection for this node.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0) {
                // With Ctrl or Shift held, the click toggles the wire, so a selected wire is
                // deselected right before any drag.
                if (_wireVM.IsSelected) {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_wireVM);
                } else {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_wireVM, true);
                    // Only a newly added wire is raised; removing it from the selection leaves its
                    // Z order as it is.
                    renderWireOnTop(); // Make sure this wire is rendered on top if it has been selected.
                }
            }
            // If only the left mouse button is pressed, modify the selection depending on if this node is selected or not.
            // This ensures nodes are only removed from the selection with a controlled left-click.
            else {
                // If this node is not selected, clear the selection and select this node.
                if (!_wireVM.IsSelected) {
                    // A press without modifiers never deselects an already selected wire, so a
                    // right click keeps the group selected for the context menu, and dragging
                    // moves the whole selection.
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_wireVM);
                    renderWireOnTop(); // Make sure this wire is rendered on top if it has been selected.
                }
            }
        }

        /// <summary>
        /// The drag thumb for the endpoint1 has started dragging.
        /// </summary>
        private void DragEndPoint1Thumb_DragStarted(object sender, DragStartedEventArgs e) {
            // Start and stop calls for an endpoint move should pair up. Stop is skipped when no
            // delta occurred, so a StartMovingEndPoint may be left without a matching
            // StopMovingEndPoint.
            CursorHelper.SetOnElement(ElsalixCursorType.HandClicked, _dragEndPoint1Thumb);
            _wireVM.EndPoint1VM.StartMovingEndPoint();
        }

        /// <summary>
        /// The drag thumb for the endpoint1 has moved during the drag.
        /// </summary>
        private void DragEndPoint1Thumb_DragDelta(object sender, DragDeltaEventArgs e) {
            // Marks the gesture as a drag so the following PreviewMouseUp does not start a new
            // wire.
            _isDragInProgress = true;

            // Get the mouse position relative to the Processing Canvas.
            Point mousePosition = Mouse.GetPosition(_processingCanvas);

            // Translate the thumb position relative to the Processing Canvas.
            Point  positionPoint = TranslatePoint(new Point(
                _wireVM.EndPoint1VM.XPixelPos,
                _wireVM.EndPoint1VM.YPixelPos),
                _processingCanvas);

            // Get the position that the wire endpoint1 should move to using snapping.
            Point snapPosition = _processingCanvas.GetWireSnapPosition(mousePosition, positionPoint);

            // Translate the snap point to the position relative to this control.
            snapPosition = _processingCanvas.TranslatePoint(snapPosition, this);

            // Move the wire endpoint1 to the snapped position.
            _wireVM.EndPoint1VM.MoveEndPointToPoint(snapPosition);
        }

        /// <summary>
        /// The drag thumb for the endpoint1 has completed the drag.
        /// </summary>
        private void DragEndPoint1Thumb_DragCompleted(object sender, DragCompletedEventArgs e) {
            // The cursor goes back to HandReady after any press. With no movement
            // StopMovingEndPoint is not called: a still click on a connected end has just started
            // a new wire in PreviewMouseUp, which it would end.
            CursorHelper.SetOnElement(ElsalixCursorType.HandReady, _dragEndPoint1Thumb);
            if (_isDragInProgress) {
                _isDragInProgress = false;
                _wireVM.EndPoint1VM.StopMovingEndPoint();
            }
        }

        /// <summary>
        /// The drag thumb for the endpoint1 is pressed. Handle selection for the endpoint1.
        /// If the endpoint1 is not attached to another node:
        ///     If shift or ctrl is held down, toggle the selection of the whole wire.
        ///     If neither is held done, clear the current selection (even if nothing is selected),
        ///     and select the whole wire.
        /// If the endpoint1 is attached to another node:
        ///     If ctrl is held down, toggle the selection of the connected node.
        ///     If it is not held done, clear the current selection (even if nothing is selected),
        ///     and select the connected node.
        /// </summary>
        private void DragEndPoint1Thumb_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // A free end acts for the whole wire with Ctrl or Shift, while a connected end acts
            // for the attached node and only reacts to Ctrl, so Shift alone on a connected end
            // takes the plain-click path.
            if (!_wireVM.EndPoint1VM.IsConnected) {
                // In order for the right-click context menu to open, I have to make sure that the SelectionManager doesn't remove this node from the selection.
                // If shift or control is held while clicking, I toggle the selection for this node.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0) {
                    if (_wireVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_wireVM);
                    } else {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_wireVM, true);
                        renderWireOnTop(); // Make sure this wire is rendered on top if it has been selected.
                    }
                }
                // If only the left mouse button is pressed, modify the selection depending on if this node is selected or not.
                // This ensures nodes are only removed from the selection with a controlled left-click.
                else {
                    // If this node is not selected, clear the selection and select this node.
                    if (!_wireVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_wireVM);
                        renderWireOnTop(); // Make sure this wire is rendered on top if it has been selected.
                    }
                }
            } else {
                // In order for the right-click context menu to open, I have to make sure that the SelectionManager doesn't remove this node from the selection.
                // If control is held while clicking, I toggle the selection for this node.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                    // IsConnected is assumed to mean ConnectedNodeVM is non-null here, unlike in
                    // the hover handlers, which check both.
                    if (_wireVM.EndPoint1VM.ConnectedNodeVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.RemoveFromSelection(_wireVM.EndPoint1VM.ConnectedNodeVM);
                    } else {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.AddToSelection(_wireVM.EndPoint1VM.ConnectedNodeVM);
                    }
                }
                // If only the left mouse button is pressed, modify the selection depending on if this node is selected or not.
                // This ensures nodes are only removed from the selection with a controlled left-click.
                else {
                    // If this node is not selected, clear the selection and select this node.
                    if (!_wireVM.EndPoint1VM.ConnectedNodeVM.IsSelected) {
                        // Node selection goes through NodeSelectionManager, not the wire's
                        // SelectionManager, and no Z-order shift follows.
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.SelectItem(_wireVM.EndPoint1VM.ConnectedNodeVM);
                    }
                }
            }
        }

        /// <summary>
        /// The drag thumb for the endpoint1 is released on PreviewMouseUp, as to not interfere with the selection code.
        /// If ctrl is held down, do nothing.
        /// Otherwise, if the endpoint1 is connected and the wire is not being drag-moved, start wiring a new wire from the connected node.
        /// </summary>
        private void DragEndPoint1Thumb_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
            // If ctrl is held down, do not start a new wire.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                // Ctrl is tested again on release because a Ctrl click only toggles node
                // selection. Shift is not tested, so Shift plus a click on a connected end still
                // starts a wire.
                return;
            }
            // The endpoint1 is connected, and a drag is not in process.
            // Connected and drag in process means that the wire is being drag-moved,
            // and this code will be hit after the move has completed.
            if (_wireVM.EndPoint1VM.IsConnected && !_isDragInProgress) {
                // Reached for a still click on a connected end. The new wire starts from the
                // attached node, not from this wire.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartWire(_wireVM.EndPoint1VM.ConnectedNodeVM);
            }
        }

        /// <summary>
        /// Mouse has entered the endpoint1. Set the mouse hover on the connected node.
        /// </summary>
        private void DragEndPoint1Thumb_MouseEnter(object sender, MouseEventArgs e) {
            // Sets the hover on the node so a click on the wire end looks the same as hovering the
            // node itself.
            if (_wireVM.EndPoint1VM.IsConnected && _wireVM.EndPoint1VM.ConnectedNodeVM != null) {
                _wireVM.EndPoint1VM.ConnectedNodeVM.IsMouseHovering = true;
            }
        }

        /// <summary>
        /// Mouse has left the endpoint1. If not in wire mode, reset the mouse hover on the connected node.
        /// </summary>
        private void DragEndPoint1Thumb_MouseLeave(object sender, MouseEventArgs e) {
            if (_wireVM.EndPoint1VM.IsConnected && _wireVM.EndPoint1VM.ConnectedNodeVM != null) {
                // In wire mode the hover is kept on leaving, so the source node stays highlighted
                // while the new wire is drawn.
                if (!VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode) {
                    _wireVM.EndPoint1VM.ConnectedNodeVM.IsMouseHovering = false;
                }
            }
        }

        /// <summary>
        /// The drag thumb for the endpoint2 has started dragging.
        /// </summary>
        private void DragEndPoint2Thumb_DragStarted(object sender, DragStartedEventArgs e) {
            // Same contract as endpoint1: a start with no delta is never paired with
            // StopMovingEndPoint.
            CursorHelper.SetOnElement(ElsalixCursorType.HandClicked, _dragEndPoint2Thumb);
            _wireVM.EndPoint2VM.StartMovingEndPoint();
        }

        /// <summary>
        /// The drag thumb for the endpoint2 has moved during the drag.
        /// </summary>
        private void DragEndPoint2Thumb_DragDelta(object sender, DragDeltaEventArgs e) {
            // The same flag is shared with endpoint1, so a drag on either end suppresses wire
            // creation on the next mouse-up of either end.
            _isDragInProgress = true;

            // Get the mouse position relative to the Processing Canvas.
            Point mousePosition = Mouse.GetPosition(_processingCanvas);

            // Translate the thumb position relative to the Processing Canvas.
            Point positionPoint = TranslatePoint(new Point(
                _wireVM.EndPoint2VM.XPixelPos,
                _wireVM.EndPoint2VM.YPixelPos),
                _processingCanvas);

            // Get the position that the wire endpoint2 should move to using snapping.
            Point snapPosition = _processingCanvas.GetWireSnapPosition(mousePosition, positionPoint);

            // Translate the snap point to the position relative to this control.
            snapPosition = _processingCanvas.TranslatePoint(snapPosition, this);

            // Move the wire endpoint2 to the snapped position.
            _wireVM.EndPoint2VM.MoveEndPointToPoint(snapPosition);
        }

        /// <summary>
        /// The drag thumb for the endpoint2 has completed the drag.
        /// </summary>
        private void DragEndPoint2Thumb_DragCompleted(object sender, DragCompletedEventArgs e) {
            // The cursor goes back to HandReady after any press; only a drag that actually moved
            // finishes the move, as for endpoint1.
            CursorHelper.SetOnElement(ElsalixCursorType.HandReady, _dragEndPoint2Thumb);
            if (_isDragInProgress) {
                _isDragInProgress = false;
                _wireVM.EndPoint2VM.StopMovingEndPoint();
            }
        }

        /// <summary>
        /// The drag thumb for the endpoint2 is pressed. Handle selection for the endpoint2.
        /// If the endpoint2 is not attached to another node:
        ///     If shift or ctrl is held down, toggle the selection of the whole wire.
        ///     If neither is held done, clear the current selection (even if nothing is selected),
        ///     and select the whole wire.
        /// If the endpoint2 is attached to another node:
        ///     If ctrl is held down, toggle the selection of the connected node.
        ///     If it is not held done, clear the current selection (even if nothing is selected),
        ///     and select the connected node.
        /// </summary>
        private void DragEndPoint2Thumb_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // Same rules as endpoint1: the wire is selected when the end is free, and the attached
            // node when it is connected.
            if (!_wireVM.EndPoint2VM.IsConnected) {
                // In order for the right-click context menu to open, I have to make sure that the SelectionManager doesn't remove this node from the selection.
                // If shift or control is held while clicking, I toggle the selection for this node.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0) {
                    if (_wireVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.RemoveFromSelection(_wireVM);
                    } else {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.AddToSelection(_wireVM, true);
                        renderWireOnTop(); // Make sure this wire is rendered on top if it has been selected.
                    }
                }
                // If only the left mouse button is pressed, modify the selection depending on if this node is selected or not.
                // This ensures nodes are only removed from the selection with a controlled left-click.
                else {
                    // If this node is not selected, clear the selection and select this node.
                    if (!_wireVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.SelectionManager.SelectItem(_wireVM);
                        renderWireOnTop(); // Make sure this wire is rendered on top if it has been selected.
                    }
                }
            } else {
                // In order for the right-click context menu to open, I have to make sure that the SelectionManager doesn't remove this node from the selection.
                // If control is held while clicking, I toggle the selection for this node.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                    // Relies on ConnectedNodeVM being non-null whenever IsConnected is true.
                    if (_wireVM.EndPoint2VM.ConnectedNodeVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.RemoveFromSelection(_wireVM.EndPoint2VM.ConnectedNodeVM);
                    } else {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.AddToSelection(_wireVM.EndPoint2VM.ConnectedNodeVM);
                    }
                }
                // If only the left mouse button is pressed, modify the selection depending on if this node is selected or not.
                // This ensures nodes are only removed from the selection with a controlled left-click.
                else {
                    // If this node is not selected, clear the selection and select this node.
                    if (!_wireVM.EndPoint2VM.ConnectedNodeVM.IsSelected) {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NodeSelectionManager.SelectItem(_wireVM.EndPoint2VM.ConnectedNodeVM);
                    }
                }
            }
        }


        /// <summary>
        /// The drag thumb for the endpoint2 is released on PreviewMouseUp, as to not interfere with the selection code.
        /// If ctrl is held down, do nothing.
        /// Otherwise, if the endpoint2 is connected and the wire is not being drag-moved, start wiring a new wire from the connected node.
        /// </summary>
        private void DragEndPoint2Thumb_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
            // If ctrl is held down, do not start a new wire.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                // A Ctrl click only changes node selection and never starts a wire.
                return;
            }
            // The endpoint2 is connected, and a drag is not in process.
            // Connected and drag in process means that the wire is being drag-moved,
            // and this code will be hit after the move has completed.
            if (_wireVM.EndPoint2VM.IsConnected && !_isDragInProgress) {
                // A still click on a connected end starts a new wire from the node attached to
                // endpoint2.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.StartWire(_wireVM.EndPoint2VM.ConnectedNodeVM);
            }
        }

        /// <summary>
        /// Mouse has entered the endpoint2. Set the mouse hover on the connected node.
        /// </summary>
        private void DragEndPoint2Thumb_MouseEnter(object sender, MouseEventArgs e) {
            if (_wireVM.EndPoint2VM.IsConnected && _wireVM.EndPoint2VM.ConnectedNodeVM != null) {
                _wireVM.EndPoint2VM.ConnectedNodeVM.IsMouseHovering = true;
            }
        }

        /// <summary>
        /// Mouse has left the endpoint2. If not in wire mode, reset the mouse hover on the connected node.
        /// </summary>
        private void DragEndPoint2Thumb_MouseLeave(object sender, MouseEventArgs e) {
            if (_wireVM.EndPoint2VM.IsConnected && _wireVM.EndPoint2VM.ConnectedNodeVM != null) {
                // Keeps the node highlighted while a wire is being started from it.
                if (!VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IsInWireMode) {
                    _wireVM.EndPoint2VM.ConnectedNodeVM.IsMouseHovering = false;
                }
            }
        }


        #region Helper Methods

        /// <summary>
        /// Returns the nearest ancestor (or the element itself) with type ProcessingCanvas
        /// </summary>
        private ProcessingCanvas getProcessingCanvas(DependencyObject element) {
            // The element itself is checked first, so a ProcessingCanvas passed in is returned as
            // it is.
            while (element != null && !(element is ProcessingCanvas)) {
                element = VisualTreeHelper.GetParent(element);
            }

            // Null when the top of the visual tree is reached without finding a canvas.
            return element as ProcessingCanvas;
        }

        /// <summary>
        /// Shift this wire to the top of the processing canvas for the Z index.
        /// </summary>
        private void renderWireOnTop() {
            // Called only when a wire becomes selected, so the selection highlight draws above
            // overlapping wires.
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShiftWireToTop(_wireVM);
        }

        #endregion
    }
}
