namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The ViewModel's roots: the framework, the open configuration and the user's preferences.
    /// The designer's start creates them once; every view model and view reaches them here.
    /// </summary>
    public static class VMLocator
    {
        private static Framework_VM _mainStatic;
        private static UserPreferences_VM _userPrefsStatic;

        /// <summary>
        /// The framework state, made on first use.
        /// </summary>
        public static Framework_VM MainStatic
        {
            get
            {
                if (_mainStatic == null)
                {
                    _mainStatic = new Framework_VM();
                }
                return _mainStatic;
            }
        }

        /// <summary>
        /// The configuration the framework holds.
        /// </summary>
        public static Configuration_VM ConfigurationStatic
        {
            get { return MainStatic.ConfigurationVM; }
        }

        /// <summary>
        /// The user's preferences, made on first use.
        /// </summary>
        public static UserPreferences_VM UserPrefsStatic
        {
            get
            {
                if (_userPrefsStatic == null)
                {
                    _userPrefsStatic = new UserPreferences_VM();
                }
                return _userPrefsStatic;
            }
        }
    }
}
