/*
 * Turns two attached boolean properties into drag and drop between view models: setting them
 * subscribes an element's mouse and drag events to the static handlers here. A left press records
 * the point and element, and a move past the system drag distance asks the DataContext's
 * IDragSource to describe the drag. DoDragDrop then carries that description in a DataObject keyed
 * by the DragSourceInfo type. Drop targets read it back, pass it to their IDropTarget and turn its
 * Operation into the effect shown. The three static fields hold the press and the drag in
 * progress, shared by every element.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.DnD
{
    /// <summary>
    /// Attaches drag and drop to elements: an element marked IsDragSource starts a drag from its
    /// DataContext (an IDragSource) when the left button is held and moved; one marked
    /// IsDropTarget hands the drags over it to its DataContext (an IDropTarget).
    /// </summary>
    public static class DragDropManager
    {
        #region Attached properties

        /// <summary>
        /// The default false subscribes nothing; each change goes through OnIsDragSourceChanged,
        /// which does all the wiring.
        /// </summary>
        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDropManager), new UIPropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDropManager), new UIPropertyMetadata(false, OnIsDropTargetChanged));

        public static bool GetIsDragSource(UIElement element)
        {
            return (bool)element.GetValue(IsDragSourceProperty);
        }

        public static void SetIsDragSource(UIElement element, bool value)
        {
            element.SetValue(IsDragSourceProperty, value);
        }

        public static bool GetIsDropTarget(UIElement element)
        {
            return (bool)element.GetValue(IsDropTargetProperty);
        }

        public static void SetIsDropTarget(UIElement element, bool value)
        {
            element.SetValue(IsDropTargetProperty, value);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Where the left button went down on a drag source, and on which one.
        /// </summary>
        private static Point _dragStart;
        private static UIElement _pressedSource;

        /// <summary>
        /// The drag in progress, for its cursor.
        /// </summary>
        private static DragSourceInfo _dragInfo;

        #endregion

        #region Drag source

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = (UIElement)d;
            // Every handler is removed first so that each ends up subscribed at most once, and a
            // change to false leaves none.
            element.PreviewMouseLeftButtonDown -= DragSource_PreviewMouseLeftButtonDown;
            element.PreviewMouseMove -= DragSource_PreviewMouseMove;
            element.GiveFeedback -= DragSource_GiveFeedback;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += DragSource_PreviewMouseLeftButtonDown;
                element.PreviewMouseMove += DragSource_PreviewMouseMove;
                element.GiveFeedback += DragSource_GiveFeedback;
            }
        }

        private static void DragSource_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each press on any source overwrites the recorded element and point, so a later move
            // over a different element is ignored until that element is pressed.
            _pressedSource = (UIElement)sender;
            _dragStart = e.GetPosition(_pressedSource);
        }

        private static void DragSource_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            UIElement element = (UIElement)sender;
            // Skips moves without the left button, moves over an element other than the one
            // pressed, and any move while a drag runs, so one press starts at most one drag.
            if (e.LeftButton != MouseButtonState.Pressed || _pressedSource != element || _dragInfo != null)
            {
                return;
            }
            Vector moved = e.GetPosition(element) - _dragStart;
            // A drag starts once either axis passes its system distance: with thresholds of 4, a
            // move of (3, 2) returns here and one of (5, 0) goes on.
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }
            // Cleared before the DataContext checks, so an element with no IDragSource, or a drag
            // declined below, does not retry on every further move; a new press is needed.
            _pressedSource = null;

            FrameworkElement frameworkElement = element as FrameworkElement;
            IDragSource source = frameworkElement == null ? null : frameworkElement.DataContext as IDragSource;
            if (source == null)
            {
                return;
            }
            DragSourceInfo info = new DragSourceInfo();
            source.StartDrag(info);
            // A source that leaves Operation at None declines, yet still gets EndDrag, so every
            // StartDrag that returns is matched by one EndDrag.
            if (info.Operation == DragDropOp.None)
            {
                source.EndDrag(info);
                return;
            }
            // Set only while DoDragDrop blocks until the drop or cancel; GiveFeedback reads it for
            // the cursor, and the move handler reads it to stay out.
            _dragInfo = info;
            try
            {
                // The targets choose the operation (DragOver), not always the source's own (a web
                // page takes its palette's copies as moves, a preset a remote's links as copies).
                DragDrop.DoDragDrop(element, new DataObject(typeof(DragSourceInfo), info), DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
            }
            finally
            {
                // The finally clears the shared drag and tells the source it ended even when
                // DoDragDrop throws.
                _dragInfo = null;
                source.EndDrag(info);
            }
        }

        private static void DragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // With no drag from here, or a DEFAULT cursor, WPF's cursors stay; otherwise the
            // mapped cursor is shown and the event marked handled so WPF does not replace it.
            if (_dragInfo != null && _dragInfo.CursorType != ElsalixCursorType.DEFAULT)
            {
                e.UseDefaultCursors = false;
                Mouse.SetCursor(CursorHelper.GetCursor(_dragInfo.CursorType));
                e.Handled = true;
            }
        }

        #endregion

        #region Drop target

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = (UIElement)d;
            // DragEnter shares the DragOver handler, so a target is asked about the drag as soon
            // as it enters, not only on the next move.
            element.DragEnter -= DropTarget_DragOver;
            element.DragOver -= DropTarget_DragOver;
            element.DragLeave -= DropTarget_DragLeave;
            element.Drop -= DropTarget_Drop;
            // AllowDrop follows the property, since WPF raises no drag events on an element
            // without it.
            element.AllowDrop = (bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                element.DragEnter += DropTarget_DragOver;
                element.DragOver += DropTarget_DragOver;
                element.DragLeave += DropTarget_DragLeave;
                element.Drop += DropTarget_Drop;
            }
        }

        /// <summary>
        /// The target's DataContext and what it is told of the drag; null target when the
        /// DataContext is no IDropTarget.
        /// </summary>
        private static IDropTarget GetTarget(object sender, DragEventArgs e, out DropTargetInfo info)
        {
            FrameworkElement element = sender as FrameworkElement;
            // A drag from outside this manager has no DragSourceInfo in its data, so
            // DragSourceInfo is null and targets see null Data.
            info = new DropTargetInfo(e.Data.GetData(typeof(DragSourceInfo)) as DragSourceInfo, e, element);
            // Marking every drag event handled stops it bubbling, so an enclosing element that is
            // also a drop target is not asked as well.
            e.Handled = true;
            return element == null ? null : element.DataContext as IDropTarget;
        }

        private static void DropTarget_DragOver(object sender, DragEventArgs e)
        {
            DropTargetInfo info;
            IDropTarget target = GetTarget(sender, e, out info);
            if (target != null)
            {
                target.DragOver(info);
            }
            // Read after DragOver so the target's choice of Operation becomes the effect;
            // DragDropOp values equal DragDropEffects', so Move (2) casts to DragDropEffects.Move.
            // No target or no source description gives None.
            e.Effects = target == null || info.DragSourceInfo == null ? DragDropEffects.None : (DragDropEffects)info.DragSourceInfo.Operation;
        }

        private static void DropTarget_DragLeave(object sender, DragEventArgs e)
        {
            DropTargetInfo info;
            IDropTarget target = GetTarget(sender, e, out info);
            if (target != null)
            {
                target.DragLeave(info);
            }
        }

        private static void DropTarget_Drop(object sender, DragEventArgs e)
        {
            DropTargetInfo info;
            IDropTarget target = GetTarget(sender, e, out info);
            if (target != null)
            {
                target.Drop(info);
            }
        }

        #endregion
    }
}
