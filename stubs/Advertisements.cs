// Stand-in for Unity Ads: no ad is shown, the call is logged. Every placement is ready and every
// ad ends Finished unless a test sets ready or result.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options = null)
        {
            Debug.Log("Advertisement " + placementId + ": " + result);
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            ready = true;
            result = ShowResult.Finished;
        }
    }
}
