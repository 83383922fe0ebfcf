using System;
using System.IO;

namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// The application's log file: one line an entry, written when the entry's severity reaches
    /// the threshold given to open. Nothing is written before open.
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();
        private static string _file;
        private static ElsalixException.Severity _threshold;
        private static long _maxSize;

        /// <summary>
        /// Opens (append) or starts (not append) the log file. When the file grows past maxSize
        /// bytes it is started again.
        /// </summary>
        public static void open(string file, bool append, ElsalixException.Severity severity, long maxSize)
        {
            lock (_lock)
            {
                using (new FileStream(file, append ? FileMode.Append : FileMode.Create, FileAccess.Write)) { }
                _file = file;
                _threshold = severity;
                _maxSize = maxSize;
            }
        }

        public static void log(ElsalixException.Severity severity, string component, string className, string method, string message)
        {
            log(severity, component, className, method, "", message);
        }

        public static void log(ElsalixException.Severity severity, string component, string className, string method,
            string operation, string message)
        {
            write(severity, string.Join("\t", component, className, method, operation, message));
        }

        public static void log(ElsalixException exception)
        {
            write(exception.Level, string.Join("\t", exception.Component, exception.ClassName, exception.MethodName,
                exception.Reason.ToString(), exception.Message,
                exception.InnerException == null ? "" : exception.InnerException.ToString()));
        }

        private static void write(ElsalixException.Severity severity, string entry)
        {
            lock (_lock)
            {
                if (_file == null || severity > _threshold)
                {
                    return;
                }
                FileInfo info = new FileInfo(_file);
                bool restart = info.Exists && info.Length > _maxSize;
                using (StreamWriter writer = new StreamWriter(_file, !restart))
                {
                    writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + severity + "\t" + entry);
                }
            }
        }
    }
}
