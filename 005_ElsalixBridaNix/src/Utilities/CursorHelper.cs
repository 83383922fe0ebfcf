using System.Windows;
using System.Windows.Input;

namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// Sets the application's cursors by ElsalixCursorType, and the busy cursor through one
    /// IsBusyManager for the main window.
    /// </summary>
    public static class CursorHelper
    {
        private static IsBusyManager _busyManager;

        /// <summary>
        /// Shows the cursor of cursorType while the mouse is over element.
        /// </summary>
        public static void SetOnElement(ElsalixCursorType cursorType, FrameworkElement element)
        {
            element.Cursor = GetCursor(cursorType);
        }

        /// <summary>
        /// Shows cursor while the mouse is over element.
        /// </summary>
        public static void SetOnElement(Cursor cursor, FrameworkElement element)
        {
            element.Cursor = cursor;
        }

        /// <summary>
        /// Starts a busy span: the first one shows the wait cursor and captures the mouse to the
        /// main window. Each StartBusy needs its StopBusy.
        /// </summary>
        public static void StartBusy(bool showMouseCaptureWindow)
        {
            BusyManager.StartBusy(showMouseCaptureWindow);
        }

        /// <summary>
        /// Ends a busy span; when the last one ends, the main window is released and the cursor
        /// restored.
        /// </summary>
        public static void StopBusy()
        {
            BusyManager.StopBusy();
        }

        /// <summary>
        /// Made for the application's main window on first use.
        /// </summary>
        private static IsBusyManager BusyManager
        {
            get
            {
                if (_busyManager == null)
                {
                    _busyManager = new IsBusyManager(Application.Current.MainWindow);
                }
                return _busyManager;
            }
        }

        /// <summary>
        /// The WPF cursor that stands for cursorType (the tree holds no cursor art of its own).
        /// </summary>
        internal static Cursor GetCursor(ElsalixCursorType cursorType)
        {
            switch (cursorType)
            {
                case ElsalixCursorType.NONE:
                case ElsalixCursorType.BlankCursor:
                    return Cursors.None;

                case ElsalixCursorType.OVER_TEXT:
                case ElsalixCursorType.OVER_LABEL:
                case ElsalixCursorType.Label:
                    return Cursors.IBeam;

                case ElsalixCursorType.Help:
                    return Cursors.Help;

                case ElsalixCursorType.Load:
                    return Cursors.AppStarting;

                case ElsalixCursorType.BusyHour:
                case ElsalixCursorType.ComWait:
                case ElsalixCursorType.RadWait:
                case ElsalixCursorType.ResWait:
                    return Cursors.Wait;

                case ElsalixCursorType.OVER_WIRE:
                case ElsalixCursorType.OVER_WIRE_MOVING:
                case ElsalixCursorType.OVER_WIRE_TAG:
                case ElsalixCursorType.OVER_ENDPOINT:
                case ElsalixCursorType.OVER_ENDPOINT_MOVING:
                    return Cursors.Cross;

                case ElsalixCursorType.OVER_KNOB:
                case ElsalixCursorType.OVER_KNOB_MOVING:
                    return Cursors.SizeNS;

                case ElsalixCursorType.PAN_WORKSPACE:
                case ElsalixCursorType.PAN_WORKSPACE_PANNING:
                case ElsalixCursorType.PanReady:
                case ElsalixCursorType.PanClicked:
                    return Cursors.ScrollAll;

                case ElsalixCursorType.OVER_DEVICE_MOVING:
                case ElsalixCursorType.OVER_BLOCK_MOVING:
                case ElsalixCursorType.OVER_GRAPHHANDLE:
                case ElsalixCursorType.OVER_GRAPHHANDLE_MOVING:
                case ElsalixCursorType.OVER_ANYTHING_MOVING:
                case ElsalixCursorType.OVER_ROOM_MOVING:
                case ElsalixCursorType.OVER_WEB_ELEMENT_MOVING:
                case ElsalixCursorType.HandClicked:
                case ElsalixCursorType.CursorDrag:
                case ElsalixCursorType.DraggingUiElement:
                    return Cursors.SizeAll;

                case ElsalixCursorType.DEFAULT:
                case ElsalixCursorType.Arrow:
                case ElsalixCursorType.Pointer:
                case ElsalixCursorType.MOUSE:
                    return Cursors.Arrow;

                default:
                    // Over a device, block, preset, web element or link, and every drag of an
                    // item from a palette.
                    return Cursors.Hand;
            }
        }
    }
}
