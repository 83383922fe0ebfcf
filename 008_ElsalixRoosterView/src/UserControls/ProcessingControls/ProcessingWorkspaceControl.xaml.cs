/*
 * Hosts the processing workspace view and ties its mouse, keyboard and wire mode to a
 * ProcessingWorkspace_VM. On its first Loaded it takes the view model from DataContext, gives it
 * the base grid, watches IsInWireMode and subscribes to key events raised by a parent
 * WorkspaceNavControl. Entering wire mode finds the ProcessingCanvas in the items control's visual
 * tree, puts a new WiringAdorner in that canvas's adorner layer, captures the mouse and clips the
 * layer to the host; leaving wire mode undoes these steps in reverse. While an adorner exists,
 * keys held down change how it draws, and Escape or a released Ctrl or Shift cancels the branch
 * being drawn. Clicks on nodes, vertices, items and the empty grid go to the view model's two
 * selection managers and branch methods, and the context menu copies and pastes.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel;
#endregion Usings

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for ProcessingWorkspaceControl.xaml
    /// </summary>
    public partial class ProcessingWorkspaceControl : UserControl
    {
        #region Private Variables
        /// <summary>
        /// Set on the first Loaded and used by every mouse and menu handler below.
        /// </summary>
        ProcessingWorkspace_VM _processingWorkspaceVM;
        /// <summary>
        /// Found once, on the first wire mode change, and kept after that; it stays null if no
        /// ProcessingCanvas is found.
        /// </summary>
        ProcessingCanvas _processingCanvas;
        /// <summary>
        /// Non-null only while wire mode is on; the key handlers check it to decide whether the
        /// adorner keys apply.
        /// </summary>
        WiringAdorner _wiringAdorner;
        /// <summary>
        /// The adorner layer above _processingCanvas, fetched together with it and reused to add,
        /// clip and remove each adorner.
        /// </summary>
        AdornerLayer _adornerLayer;
        /// <summary>
        /// Kept in a field for the life of the control, so the IsInWireMode handler registered on
        /// it stays referenced.
        /// </summary>
        private PropertyObserver<ProcessingWorkspace_VM> _observer;
        /// <summary>
        /// Where the context menu was opened, on the canvas: where its Paste puts the clipboard's items.
        /// </summary>
        private Point _contextMenuPoint;
        #endregion Private Variables

        #region Constructor
        /// <summary>
        /// Constructor 
        /// </summary>
        public ProcessingWorkspaceControl()
        {
            InitializeComponent();
            // The context menu is outside the control's visual tree, so it is given the control's
            // name scope for names inside it to resolve.
            NameScope.SetNameScope(_contextmenu, NameScope.GetNameScope(this));
            // Setup waits for Loaded because it reads DataContext and Parent.
            this.Loaded += new RoutedEventHandler(ProcessingWorkspaceControl_Loaded);
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// The inner workings of the ProcessingWorkspaceControl_Loaded method, protected from multiple calls
        /// </summary>
        private bool _loadedEventCalled = false;

        private void ProcessingWorkspaceControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is put back into a visual tree; the flag
            // stops the subscriptions and the observer from being made twice.
            if (_loadedEventCalled) return;
            _loadedEventCalled = true;
            _processingWorkspaceVM = this.DataContext as ProcessingWorkspace_VM;

            // Set a reference to the workspace
            _processingWorkspaceVM.ProcessingWorkspaceGrid = _gridBase;

            // Each IsInWireMode change is passed on with its new value, so wireModeChanged gets
            // true on entering wire mode and false on leaving it.
            _observer = new PropertyObserver<ProcessingWorkspace_VM>(_processingWorkspaceVM);
            _observer.RegisterHandler(n => n.IsInWireMode, n =>
            {
                wireModeChanged(n.IsInWireMode);
            });
            // Keys arrive through the host's events, not this control's own; under a parent of any
            // other type, no key handling is hooked up.
            WorkspaceNavControl navControl =  this.Parent as WorkspaceNavControl;
            if (navControl != null)
            {

                navControl.OnWorkspaceKeyDown += ProcessingWorkspaceControl_KeyDown;
                navControl.OnWorkspaceKeyUp += ProcessingWorkspaceControl_KeyUp;
            }
            // This reads the workspace through VMLocator rather than _processingWorkspaceVM; when
            // there is no navigation manager, the boundary is not set and the reset is skipped.
            var nm = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;
            if (nm != null)
            {
                nm.WorkspaceBoundarySize = new Size(32000, 32000);
                nm.ResetWorkspace();
            }
        }

        private void ProcessingWorkspaceControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes the args to the ref overload, which holds the logic; Handled set there is set
            // on the same args object.
            ProcessingWorkspaceControl_KeyDown(sender, ref e);
        }

        private void ProcessingWorkspaceControl_KeyDown(object sender, ref KeyEventArgs e)
        {
            // Auto-repeat presses are ignored, so holding a key applies its setting once.
            if (e.IsRepeat) 
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                // Escape cancels the branch even when no adorner exists; if one does, its branch
                // points are cancelled first.
                if (_wiringAdorner != null)
                {
                    _wiringAdorner.SetCancelBranchPoints();
                }
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.CancelBranch(false);

            }

            // The settings hold only while the key is down, because KeyUp undoes them: press S,
            // draw, release S, and StackEndPoints is back to false.
            if (_wiringAdorner != null)
            {
                switch (e.Key)
                {
                    case Key.C:
                        _wiringAdorner.CombineEndPoints = true;
                        e.Handled = true;
                        break;
                    case Key.S:
                        _wiringAdorner.StackEndPoints = true;
                        e.Handled = true;
                        break;
                    case Key.Left:
                    case Key.Z:
                        _wiringAdorner.StaggerDirection = STAGGER_DIRECTION.LEFT;
                        e.Handled = true;
                        break;
                    case Key.Right:
                    case Key.X:
                        _wiringAdorner.StaggerDirection = STAGGER_DIRECTION.RIGHT;
                        e.Handled = true;
                        break;
                    // O asks for a new wire rendering on both press and release.
                    case Key.O:
                        this._wiringAdorner.UpdateWireRendering();
                        e.Handled = true;
                        break;
                }
            }

        }

        private void ProcessingWorkspaceControl_KeyUp(object sender, KeyEventArgs e)
        {
            ProcessingWorkspaceControl_KeyUp(sender, ref e);
            
        }

        private void ProcessingWorkspaceControl_KeyUp(object sender, ref KeyEventArgs e)
        {
            // Releasing any Shift or Ctrl key cancels the branch as Escape does on a press, but
            // passes true to CancelBranch instead of false.
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {

                if (this._wiringAdorner != null)
                {
                    this._wiringAdorner.SetCancelBranchPoints();
                }

                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.CancelBranch(true);
            }

            if (_wiringAdorner != null)
            {
                switch (e.Key)
                {
                    case Key.C:
                        _wiringAdorner.CombineEndPoints = false;
                        e.Handled = true;
                        break;
                    case Key.S:
                        _wiringAdorner.StackEndPoints = false;
                        e.Handled = true;
                        break;
                    // Releasing either stagger key resets the direction to UNSET, whichever
                    // direction was set.
                    case Key.Left:
                    case Key.Z:
                        _wiringAdorner.StaggerDirection = STAGGER_DIRECTION.UNSET;
                        e.Handled = true;
                        break;
                    case Key.Right:
                    case Key.X:
                        _wiringAdorner.StaggerDirection = STAGGER_DIRECTION.UNSET;
                        e.Handled = true;
                        break;
                    case Key.O:
                        this._wiringAdorner.UpdateWireRendering();
                        e.Handled = true;
                        break;
                }
            }
        }

        void wireModeChanged(bool isInWiringMode)
        {
            // If no ProcessingCanvas is found, the lookup runs again on the next change.
            if (this._processingCanvas == null)
            {
               this._processingCanvas = getProcessingCanvas(this._itemscontrolProcessing);
               if (this._processingCanvas != null)
               {


                   this._adornerLayer = AdornerLayer.GetAdornerLayer( this._processingCanvas);

               }

            }
            if (isInWiringMode)
            {
                

                // Each entry into wire mode makes a new adorner over the canvas; the parent is
                // passed as a Control, which is null when the parent is not a Control.
                this._wiringAdorner = new WiringAdorner(_processingCanvas, this.Parent as Control);
                if (this._wiringAdorner != null)
                {
                    // The adorner goes into the layer first: an element outside the visual tree
                    // can't take the mouse capture.
                    this._adornerLayer.Add(this._wiringAdorner);
                    if (!this._wiringAdorner.IsMouseCaptured)
                    {
                        this._wiringAdorner.CaptureMouse();
                    }
                    if (this.Parent is WorkspaceNavControl) 
                    {
                        var navControl = this.Parent as WorkspaceNavControl;
                        if (navControl != null)
                        {
                            // The host's top-left is translated to root coordinates, and the layer
                            // is clipped to the host's rectangle there; a host at (200,100) that
                            // is 800 by 600 gives a clip of (200,100,800,600).
                            Point parentPosition = navControl.TranslatePoint(new Point(0,0), null);
                            this._adornerLayer.Clip = new RectangleGeometry(new Rect(parentPosition.X, parentPosition.Y, navControl.ActualWidth, navControl.ActualHeight));
                        }
                    }

                }
            }
            else
            {
                // Leaving wire mode reverses the entry steps, and the field is set to null so the
                // key handlers stop using the adorner.
                if (this._wiringAdorner != null)
                {
                    if (this._wiringAdorner.IsMouseCaptured)
                    {

                        this._wiringAdorner.ReleaseMouseCapture();

                    }
                    this._adornerLayer.Clip = null;
                    this._adornerLayer.Remove(this._wiringAdorner);
                    this._wiringAdorner.Cleanup();
                    this._wiringAdorner = null;
                }


            }

        }

        /// <summary>
        /// Searches depth first in child order and returns the first ProcessingCanvas found,
        /// searching each child's whole subtree before the next sibling; it returns null when there
        /// is none.
        /// </summary>
        private ProcessingCanvas getProcessingCanvas( Visual visual)
        {
            int count = VisualTreeHelper.GetChildrenCount(visual);
            for (int i = 0; i < count; i++)
            { 
                Visual childVisual = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (childVisual != null)
                {
                    ProcessingCanvas workspaceCanvas = childVisual as ProcessingCanvas;
                    if (workspaceCanvas == null)
                    {
                        // A child that is not a canvas is searched recursively; a null result
                        // moves the search on to the next sibling.
                        var childRes = getProcessingCanvas(childVisual);
                        if (childRes != null && childRes is ProcessingCanvas)
                        {
                            return childRes as ProcessingCanvas;

                        }
                    }
                    else
                    {
                        return workspaceCanvas as ProcessingCanvas;
                    }
                }
            }
            return null;
        }
    

        /// <summary>
        /// A node pressed starts a branch from it, with the other selected nodes of its direction
        /// (Ctrl or Shift adds it to them or takes it out, without drawing).
        /// </summary>
        private void node_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Node_VM nodeVM = ((FrameworkElement)sender).DataContext as Node_VM;
            // Marking the press handled stops it from bubbling to handlers on ancestor elements.
            e.Handled = true;
            // With Ctrl or Shift held, the click only toggles the node in NodeSelectionManager and
            // returns, so no branch starts.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != ModifierKeys.None)
            {
                if (_processingWorkspaceVM.NodeSelectionManager.CurrentSelection.Contains(nodeVM))
                {
                    _processingWorkspaceVM.NodeSelectionManager.RemoveFromSelection(nodeVM);
                }
                else
                {
                    _processingWorkspaceVM.NodeSelectionManager.AddToSelection(nodeVM);
                }
                return;
            }
            // A plain click on an unselected node replaces the selection with that node; clicking
            // an already selected node keeps the whole selection for the branch.
            if (!_processingWorkspaceVM.NodeSelectionManager.CurrentSelection.Contains(nodeVM))
            {
                _processingWorkspaceVM.NodeSelectionManager.SelectItem(nodeVM);
            }
            // The keys that end the branch (Escape, Ctrl or Shift released) reach the workspace
            // through its host, which a handled press does not focus by itself.
            (this.Parent as WorkspaceNavControl)?.Focus();
            _processingWorkspaceVM.StartBranch_FromNode(nodeVM);
        }

        /// <summary>
        /// A branch's vertex pressed draws a branch on from it.
        /// </summary>
        private void vertex_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            (this.Parent as WorkspaceNavControl)?.Focus();
            _processingWorkspaceVM.StartBranch_FromVertex(((FrameworkElement)sender).DataContext as Vertex_VM);
        }

        /// <summary>
        /// A block or branch clicked is selected (with Ctrl or Shift, added to the selection or taken out).
        /// </summary>
        private void item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Items use SelectionManager, which is separate from the NodeSelectionManager used for
            // nodes.
            BaseProcessingItem_VM itemVM = ((FrameworkElement)sender).DataContext as BaseProcessingItem_VM;
            e.Handled = true;
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == ModifierKeys.None)
            {
                _processingWorkspaceVM.SelectionManager.SelectItem(itemVM);
            }
            else if (_processingWorkspaceVM.SelectionManager.CurrentSelection.Contains(itemVM))
            {
                _processingWorkspaceVM.SelectionManager.RemoveFromSelection(itemVM);
            }
            else
            {
                _processingWorkspaceVM.SelectionManager.AddToSelection(itemVM);
            }
        }

        /// <summary>
        /// A click on the empty workspace clears the selections.
        /// </summary>
        private void gridBase_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clears both selections, the items' and the nodes'.
            _processingWorkspaceVM.SelectionManager.DeselectAll();
            _processingWorkspaceVM.NodeSelectionManager.DeselectAll();
        }

        private void gridBase_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The preview press comes before the menu opens, so this records the point, relative
            // to the items control, that Paste Here uses.
            _contextMenuPoint = e.GetPosition(_itemscontrolProcessing);
        }

        private void menuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            _processingWorkspaceVM.Copy();
        }

        private void menuItemPaste_Click(object sender, RoutedEventArgs e)
        {
            // Pastes without a point and leaves placement to the view model; Paste Here passes the
            // recorded point instead.
            _processingWorkspaceVM.Paste();
        }

        private void menuItemPasteHere_Click(object sender, RoutedEventArgs e)
        {
            _processingWorkspaceVM.PasteToPoint(_contextMenuPoint);
        }

		#region Public Methods
		#endregion Public Methods
        #endregion Private Methods
	}
}
