using UnityEngine;

/// <summary>
/// Sends a score to the Google Play leaderboard named in the inspector, when signed in.
/// </summary>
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
