// Stand-in for Unity Ads (UnityEngine.Advertisements), written for this project: no ad service is reached here.
// Initialize succeeds at once; Show shows nothing, and at the end of the frame (the ad's time)
// calls resultCallback with ShowResult.Finished.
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
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads stand-in: '" + placementId + "' shows nothing here and finishes at the end of the frame.");
            Motor.fimDoQuadro.Add(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
