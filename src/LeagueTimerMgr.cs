/*
 * Makes sure the league has a start date. Then, once per second, it computes the time left until
 * free league entry resets: the free-entry start time plus the configured reset hours, minus the
 * server time. At zero or below, it restarts the free-entry timer and saves.
 */
using UnityEngine;
using System.Collections;

public class LeagueTimerMgr : MonoBehaviour
{
	public static LeagueTimerMgr Singleton;

	public System.TimeSpan _LateTime;
	public string _CurrentLateTime;

	void Awake ()
	{
		Singleton = this;
	}

	void Start ()
	{
		CheckLeagueStartTime ();

		StartCoroutine ("ShowLateTime");
	}

	void CheckLeagueStartTime ()
	{
		if (UserMgr.Singleton._MyLeagueData._StartDate.Equals (string.Empty)) {
			MyUtil.ResetMyLeagueData ();
		}
	}

	IEnumerator ShowLateTime ()
	{
		int _ResetTime = MyUtil.GetConfigDB ()._LeagueFreeEnter_Reset_Time;
		
		while (true) {

			// An empty start time is reset first, so the Parse below has a value to read.
			if (UserMgr.Singleton._MyLeagueData._FreeEnterStartTime.Equals (string.Empty)) {
				MyUtil.ResetLeagueFreeEnterStartTime ();
			}
			
			yield return new WaitForSeconds (1.0f);

			System.DateTime _StartTime = System.DateTime.Parse (UserMgr.Singleton._MyLeagueData._FreeEnterStartTime);

			
			_LateTime = _StartTime.AddHours (_ResetTime) - MyServerTime._CurrentTime;
			_CurrentLateTime = _LateTime.ToString ();

			if (_LateTime <= System.TimeSpan.Parse ("00:00:00")) {
				MyUtil.ResetLeagueFreeEnterStartTime ();
				UserMgr.Singleton.SaveUserData ();
			}
		}
	}
}
