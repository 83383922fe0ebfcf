using System;
using System.Windows;
using System.Windows.Threading;

namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public static class WPFThreadingHelper
    {
        /// <summary>
        /// Runs action at once on the UI thread (or where there is no application); from any other
        /// thread it is handed to the application's dispatcher and waited for.
        /// </summary>
        public static void InvokeIfRequired(Action action)
        {
            Application application = Application.Current;
            Dispatcher dispatcher = application == null ? null : application.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
