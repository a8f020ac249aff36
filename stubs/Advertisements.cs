// Stand-in for Unity's ad service (UnityEngine.Advertisements), not rebuilt: no ad network is
// reached, and no ad is ever ready unless a test's own call to MakeReady says how its viewing ends.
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
        static ShowResult? ready;

        /// <summary>For tests only: an ad is ready in every zone, and each viewing ends with result.</summary>
        public static void MakeReady(ShowResult? result)
        {
            ready = result;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Engine.lines.Add("Ads: initialized " + gameId);
        }

        public static bool isReady(string zone)
        {
            return ready != null;
        }

        public static void Show(string zone, ShowOptions options)
        {
            Engine.lines.Add("Ads: shown in " + zone);
            options.resultCallback?.Invoke(ready ?? ShowResult.Failed);
        }
    }
}
