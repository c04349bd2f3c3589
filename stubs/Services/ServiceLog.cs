// Stand-in bookkeeping for the ad and analytics services: the record of their calls and the fill switches.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Shell
{
    public static class ServiceLog
    {
        // Every service call, e.g. "InterstitialAd.ShowAd(160665)".
        public static List<string> calls = new List<string>();
        // Off: the matching load answers with its error callback (no fill).
        public static bool interstitialFill = true;
        public static bool bannerFill = true;
        public static bool exitFill = true;
        public static bool dlVideoFill = true;
        // The player's answer in the exit dialog: true = quit.
        public static bool exitAnswer = true;

        // Error code and message the stand-ins report for no fill.
        internal const int NoFillCode = 1001;
        internal const string NoFillMessage = "no fill";

        internal static void Add(string call, params object[] args)
        {
            calls.Add(call + "(" + string.Join(", ", args.Select(Format)) + ")");
        }

        static string Format(object arg)
        {
            if (arg is IDictionary map)
            {
                var pairs = new List<string>();
                foreach (DictionaryEntry e in map) pairs.Add(e.Key + "=" + e.Value);
                return "{" + string.Join(", ", pairs) + "}";
            }
            return System.Convert.ToString(arg, CultureInfo.InvariantCulture);
        }
    }
}
