// Stand-in for Unity Ads: every placement is ready unless a test says not; showing one writes a line and reports how the viewer left it.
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
        public static ShowResult ViewerResult = ShowResult.Finished;

        public static bool Ready = true;

        public static bool IsReady(string placementId) => Ready;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: showing the " + placementId + " ad");
            // Callback runs at once, unlike Unity Ads.
            showOptions.resultCallback(ViewerResult);
        }
    }
}
