// Stand-in for Unity Ads, which can't run here: Advertisement.next says how the next ad goes (null:
// no ad is ready); Show prints which ad it shows and how it ended.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult? next = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return next != null;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad " + placementId + ": " + next);
            options.resultCallback(next.Value);
        }
    }
}
