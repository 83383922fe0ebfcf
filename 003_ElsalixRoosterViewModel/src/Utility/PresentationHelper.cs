using System;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// What the view models ask of the presentation.
    /// </summary>
    public static class PresentationHelper
    {
        /// <summary>
        /// Runs the action under the busy cursor.
        /// </summary>
        public static void ShowBusyCursor(Action action)
        {
            CursorHelper.StartBusy(false);
            try
            {
                action();
            }
            finally
            {
                CursorHelper.StopBusy();
            }
        }
    }
}
