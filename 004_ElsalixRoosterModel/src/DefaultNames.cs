namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Default names and other constant names that are referenced Rooster Model. These should
    /// not be changed.
    /// </summary>
    public static class DefaultNames
    {
        /// <summary>
        /// Link names, one for each link kind.
        /// </summary>
        public const string DEFAULT_BOOLEAN_LINK_NAME = "Toggle Link";
        public const string DEFAULT_COMMAND_LINK_NAME = "Command Link";
        public const string DEFAULT_SELECT_LINK_NAME = "Selector Link";
        public const string DEFAULT_LEVEL_LINK_NAME = "Level Link";

        /// <summary>
        /// Index 0 and 1 name the two selections of a logic input and a relay output, so keep each
        /// pair in its order.
        /// </summary>
        public const string DEFAULT_LOGICIN_SELECTION0_NAME = "Open";
        public const string DEFAULT_LOGICIN_SELECTION1_NAME = "Closed";
        public const string DEFAULT_RELAYOUT_SELECTION0_NAME = "Off";
        public const string DEFAULT_RELAYOUT_SELECTION1_NAME = "On";
    }
}
