// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: an ad is ready and ends
// Finished. Only a test may set it not ready or set another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static ShowResult result = ShowResult.Finished;

        internal static bool ready = true;

        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback(result);
        }
    }
}
