#region Using Directives


#endregion // Using Directives

namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// Enumeration of the severities of prompts. (Strings for reflection)
    /// </summary>
    public enum PROMPT_SEVERITY
    {
        /// <summary>
        /// Values are implicit, so Minor is 0 and adding a member mid-list renumbers those after
        /// it.
        /// </summary>
        Minor,
        Major,
        Critical,
        Question
    } // PROMPT_SEVERITY
}
