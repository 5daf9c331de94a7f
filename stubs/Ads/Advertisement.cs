// Stand-in for Unity Ads (UnityEngine.Advertisements): ready unless a test clears Ready; a shown ad reports Finished once through the callback.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
            Debug.Log("[UnityAds] initialized: " + gameId);
        }

        // Only a test clears this, as when no ad is loaded.
        public static bool Ready = true;

        public static bool IsReady()
        {
            return Ready;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("[UnityAds] shown: " + placementId + ", finished");
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
