#region Using Directives


#endregion // Using Directives

namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// Enumeration of the types of prompts. (Strings for reflection)
    /// </summary>
    public enum PROMPT_TYPE
    {
        /// <summary>
        /// Notify prompt.
        /// </summary>
        Notify,

        /// <summary>
        /// Choice prompt.
        /// </summary>
        Choice
    } // PROMPT_TYPE
}
