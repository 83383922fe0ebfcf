using System;
using System.Diagnostics;
using System.Windows;

namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// General helper: reports what went wrong (to the log and the user) and starts processes.
    /// </summary>
    public static class GH
    {
        #region Constants
        private const string COMPONENT = "Elsalix.ElsalixFrame";
        private const string CLASSNAME = "GH";
        #endregion

        /// <summary>
        /// Logs what went wrong where (component, class, method) through Logger and, unless oops
        /// is CAUGHT_SUPPRESSED, tells the user in a message box on the UI thread.
        /// </summary>
        public static void Oops(string component, string className, string method, string message,
            Exception exception = null, OOPS oops = OOPS.Default)
        {
            string text = exception == null ? message : (string.IsNullOrEmpty(message) ? exception.Message : message + ": " + exception.Message);
            Logger.log(ElsalixException.Severity.Error, component, className, method, oops.ToString(),
                exception == null ? text : text + "\t" + exception);

            if (oops == OOPS.CAUGHT_SUPPRESSED || Application.Current == null)
            {
                return;
            }
            WPFThreadingHelper.InvokeIfRequired(() =>
                MessageBox.Show(component + " - " + className + "." + method + "\n\n" + text, oops.ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Error));
        }

        /// <summary>
        /// Starts fileName (a program, a document or a URL, opened by the shell when
        /// useShellExecute); a failure to start is reported through Oops.
        /// </summary>
        public static void StartProcess(string fileName, bool useShellExecute)
        {
            try
            {
                Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = useShellExecute });
            }
            catch (Exception ex)
            {
                Oops(COMPONENT, CLASSNAME, "StartProcess", fileName, ex, OOPS.CAUGHT_EXCEPTION);
            }
        }
    }
}
