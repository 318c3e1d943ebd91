// Stand-in for Unity Ads (UnityEngine.Advertisements): a video is always ready and reports
// Finished at once, unless a test sets another result. Each zone shown is kept and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;
        public static readonly List<string> shown = new List<string>();

        public static bool IsReady() => true;

        public static void Show(string zoneId, ShowOptions options)
        {
            shown.Add(zoneId);
            Debug.Log("[ads] video " + zoneId + " " + result);
            options.resultCallback(result);
        }
    }
}
