namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// How GH.Oops treats what went wrong: what it tells the user, or whether it only logs.
    /// </summary>
    public enum OOPS
    {
        /// <summary>
        /// Something failed that should not have: logged and shown.
        /// </summary>
        Default,

        /// <summary>
        /// A failure the caller expects and returns from: logged and shown.
        /// </summary>
        Return,

        /// <summary>
        /// An exception was caught: logged and shown with its message.
        /// </summary>
        CAUGHT_EXCEPTION,

        /// <summary>
        /// An exception was caught and is of no concern to the user: logged only.
        /// </summary>
        CAUGHT_SUPPRESSED,

        /// <summary>
        /// The message is the exception's own: logged and shown with it.
        /// </summary>
        SEE_EXCEPTION,

        /// <summary>
        /// A programming error in the caller: logged and shown.
        /// </summary>
        YOUR_CODE
    }
}
