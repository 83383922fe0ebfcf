using System;

namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// An exception that carries where it was raised (component, class, method), how severe it is
    /// and, where known, its cause. Logger writes it to the log file.
    /// </summary>
    public class ElsalixException : Exception
    {
        #region Enums

        /// <summary>
        /// Severity, most severe first. Logger.open takes one of these as the threshold: entries
        /// at or above it (a value no greater) are written. Parts written at different times spell
        /// some levels differently; those names stand for the same level.
        /// </summary>
        public enum Severity
        {
            EmergencyStop,
            Fatal,
            Error,
            SEVERITY_ERROR = Error,
            Warning,
            WARN = Warning,
            SEVERITY_WARN = Warning,
            Normal,
            Informational,
            Information = Informational,
            Info = Informational,
            INFO = Informational,
            Detail,
            Debug,
            Low,
            Size,
            Pedantic,
            Verbose,
            LOG
        }

        /// <summary>
        /// Why the exception was raised, where the raiser knows it.
        /// </summary>
        public enum Cause
        {
            UnExpected,
            IncorrectObj,
            InvalidProgramming,
            Item_can_not_be_deleted,
            CannotDeleteBuiltInElement,
            OpenExclusiveFailure,
            RebootFailure,
            FirmwareUpdateFailure,
            WebContentMaximumSizeExceeded
        }

        #endregion

        #region Properties

        public Severity Level { get; private set; }
        public string Component { get; private set; }
        public string ClassName { get; private set; }
        public string MethodName { get; private set; }
        public Cause Reason { get; private set; }

        #endregion

        #region Constructors

        public ElsalixException(Severity severity, string component, string className, string method)
            : this(severity, component, className, method, method, null, Cause.UnExpected)
        {
        }

        public ElsalixException(Severity severity, string component, string className, string method, string message)
            : this(severity, component, className, method, message, null, Cause.UnExpected)
        {
        }

        public ElsalixException(Severity severity, string component, string className, string method, Exception inner)
            : this(severity, component, className, method, inner.Message, inner, Cause.UnExpected)
        {
        }

        public ElsalixException(Severity severity, string component, string className, string method, Cause cause)
            : this(severity, component, className, method, cause.ToString(), null, cause)
        {
        }

        public ElsalixException(Severity severity, string component, string className, string method, Exception inner, Cause cause)
            : this(severity, component, className, method, inner.Message, inner, cause)
        {
        }

        public ElsalixException(Severity severity, string component, string className, string method, string message, Cause cause)
            : this(severity, component, className, method, message, null, cause)
        {
        }

        private ElsalixException(Severity severity, string component, string className, string method, string message,
            Exception inner, Cause cause)
            : base(message, inner)
        {
            Level = severity;
            Component = component;
            ClassName = className;
            MethodName = method;
            Reason = cause;
        }

        #endregion
    }
}
