using System;
using System.Collections.Generic;

namespace BraraNex
{
    /// <summary>
    /// Helpers for [Flags] enums.
    /// </summary>
    public static class FlagExtension
    {
        /// <summary>
        /// The enum's named values set in flags, in declaration value order; a zero value is
        /// skipped. (t1 | t2) gives [t1, t2].
        /// </summary>
        public static List<T> GetActiveFlags<T>(this T flags) where T : struct, Enum
        {
            List<T> list = new List<T>();
            foreach (T value in Enum.GetValues<T>())
            {
                if (Convert.ToInt64(value) != 0 && flags.HasFlag(value))
                    list.Add(value);
            }
            return list;
        }
    }
}
