/*
 * Submits a score to the Google Play leaderboard named by _LeaderBoardName, dropping it when not
 * connected.
 */
using UnityEngine;

public class MyLeaderBoard : MonoBehaviour
{
    public string _LeaderBoardName;

    public void SetScore(int Score)
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
        GooglePlayManager.Instance.SubmitScore(_LeaderBoardName, Score);
    }
}
