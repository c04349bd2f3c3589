namespace BraraNex
{
    /// <summary>
    /// Number formatting helpers.
    /// </summary>
    public static class NumberExtension
    {
        /// <summary>
        /// Seconds as "HH:MM:SS" clock text (hours are not wrapped into days, so 123456789 gives
        /// "34293:33:09"); showHours false drops the hours while they are zero ("01:51").
        /// </summary>
        public static string FormatToTime(long seconds, bool showHours)
        {
            long hours = seconds / 3600, minutes = seconds / 60 % 60, secs = seconds % 60;
            if (hours == 0 && !showHours)
                return string.Format("{0:00}:{1:00}", minutes, secs);
            return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, secs);
        }
    }
}
