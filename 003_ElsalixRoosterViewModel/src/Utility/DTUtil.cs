using System;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Dates and times as the windows show them, in the user's culture.
    /// </summary>
    public static class DTUtil
    {
        /// <summary>
        /// The date in full (the culture's long date: weekday, day, month and year).
        /// </summary>
        public static String GetDate_Full(DateTime dateTime)
        {
            return dateTime.ToString("D");
        }

        /// <summary>
        /// The time of day to the second (the culture's long time).
        /// </summary>
        public static String GetTime_ToSeconds(DateTime dateTime)
        {
            return dateTime.ToString("T");
        }
    }
}
