// Stand-in for Unity Ads, an ad service: an ad is always ready, showing one prints `ad <placement>`
// and reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = null) => true;

        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
