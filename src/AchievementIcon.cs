/*
 * Every half second, checks the user's achievement list and shows the alert badge, with its
 * animation and effect, while any unfinished achievement has reached its goal. Each pass first
 * turns the badge off, and CheckGoal turns it back on at the first match.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementIcon : MonoBehaviour
{
	public Animator _Ani;
	public GameObject _Alert;
	public GameObject _AlertEffect;

	void Start ()
	{
		StartCoroutine ("Loop");
	}

	IEnumerator Loop ()
	{
		while (true) {
			AlertOff ();
			CheckGoal ();

			yield return new WaitForSeconds (0.5f);
		}
	}

	void CheckGoal ()
	{
		for (int i = 0; i < UserMgr.Singleton._AchievementList.Count; i++) {
			MyAchievementData _Data = UserMgr.Singleton._AchievementList [i];

			if (_Data._Done == false) {
				if (_Data._Goal <= _Data._CurrentValue) {
					AlertOn ();
					return;
				}
			}
		}
	}
	
	void AlertOn ()
	{
		_Ani.enabled = true;
		_Alert.SetActive (true);
		_AlertEffect.SetActive (true);
	}
	
	void AlertOff ()
	{
		_Ani.enabled = false;
		// Zeroing the rotation puts the badge back at rest, because the Animator has just been
		// stopped mid-animation.
		_Ani.transform.localEulerAngles = Vector3.zero;
		_Alert.SetActive (false);
	}
}
