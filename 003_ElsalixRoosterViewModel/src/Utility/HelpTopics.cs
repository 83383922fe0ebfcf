namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Help topics that more than one window opens.
    /// </summary>
    public static class HelpTopics
    {
        /// <summary>
        /// The web controls window and its settings dialogs.
        /// </summary>
        public const int WEB_CONTROLS_SETTINGS = 1628;
    }
}
