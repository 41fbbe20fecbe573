// Stand-in for Unity's ad service (not rebuilt): supported, ready once initialised,
// and every ad shown is reported as watched to the end.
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
        static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad shown: " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
