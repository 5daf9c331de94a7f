// Stand-in for Stan's Assets Android Native Google Play services: sign-in (always a local player), achievements and leaderboard scores (recorded and logged).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(bool success)
    {
        IsSuccess = success;
    }

    public bool IsSuccess { get; private set; }
}

public class GooglePlayResult
{
    public GooglePlayResult(bool success)
    {
        isSuccess = success;
    }

    public bool isSuccess { get; private set; }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    // Signed in while the connected instance lives, so a restarted player starts signed out.
    static GooglePlayConnection s_Connected;

    public static GPConnectionState State { get { return s_Connected != null ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_UNCONFIGURED; } }

    public void Connect()
    {
        s_Connected = this;
        Debug.Log("[GooglePlay] connected as the local player");
        if (ActionConnectionResultReceived != null)
            ActionConnectionResultReceived(new GooglePlayConnectionResult(true));
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    // What the game sent, for a reader of the run (never read by the game).
    public readonly List<string> UnlockedAchievements = new List<string>();

    public void UnlockAchievementById(string achievementId)
    {
        UnlockedAchievements.Add(achievementId);
        Debug.Log("[GooglePlay] achievement unlocked: " + achievementId);
    }

    public void SubmitScore(string leaderboardName, long score)
    {
        Debug.Log("[GooglePlay] score " + score + " submitted to leaderboard " + leaderboardName);
    }
}
