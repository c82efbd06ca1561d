// Stand-in for the Unity Ads service (UnityEngine.Advertisements), plain: no network. An ad is
// ready unless the host says not; Show counts it and, when the ad closes on the next frame, reports
// the result the host set.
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
        /// <summary>Host settings: whether an ad is ready, and what a shown ad reports.</summary>
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        /// <summary>How many ads were shown.</summary>
        public static int Shown;

        static Action report;

        internal static void Reset()
        {
            Ready = true;
            Result = ShowResult.Finished;
            Shown = 0;
            report = null;
        }

        public static bool IsReady() { return Ready; }

        public static bool IsReady(string placementId) { return Ready; }

        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            Shown++;
            Debug.Log("Ad shown" + (placementId == null ? "" : ": " + placementId));
            ShowResult result = Result;
            if (options != null && options.resultCallback != null) report = () => options.resultCallback(result);
        }

        /// <summary>Called by the loop each frame: the ad shown last closes and its result is reported.</summary>
        internal static void Close()
        {
            Action closed = report;
            report = null;
            if (closed == null) return;
            try { closed(); }
            catch (Exception e) { Engine.LogException(e); }
        }
    }
}
