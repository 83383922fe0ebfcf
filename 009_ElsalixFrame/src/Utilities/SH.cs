using System.Globalization;

namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// String helper: the application's string resources by key.
    /// </summary>
    public static class SH
    {
        /// <summary>
        /// The string resource under key; the key itself when no string stands under it, so a
        /// missing resource shows its name rather than nothing.
        /// </summary>
        public static string Get(string key)
        {
            return RH.Get(key) as string ?? key;
        }

        /// <summary>
        /// Fills format's placeholders with args in the user's culture.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
