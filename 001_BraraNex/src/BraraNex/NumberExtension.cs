namespace BraraNex
{
    /// <summary>
    /// Number formatting helpers.
    /// </summary>
    public static class NumberExtension
    {
        /// <summary>
        /// Seconds as "H:MM:SS" clock text (hours are not wrapped into days, so 123456789 gives
        /// "34293:33:09"); showHours true always shows at least two hour digits ("00:01:51"),
        /// false drops the hours while they are zero ("01:51"). Negative counts get a leading "-".
        /// </summary>
        public static string FormatToTime(long seconds, bool showHours)
        {
            string sign = seconds < 0 ? "-" : "";
            ulong s = seconds < 0 ? (ulong)(-(seconds + 1)) + 1 : (ulong)seconds;
            ulong hours = s / 3600, minutes = s / 60 % 60, secs = s % 60;
            if (hours == 0 && !showHours)
                return string.Format("{0}{1:00}:{2:00}", sign, minutes, secs);
            return string.Format("{0}{1:00}:{2:00}:{3:00}", sign, hours, minutes, secs);
        }
    }
}
