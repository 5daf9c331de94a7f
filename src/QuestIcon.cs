/*
 * Drives the quest button badges from UserMgr.Singleton._MyQuestData. Once a second a loop shows
 * the complete alert when the current value reaches a non-zero goal, and hides it otherwise. Half
 * a second after Start, a progress popup appears, but only while daily quests remain and the goal
 * is not yet met.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class QuestIcon : MonoBehaviour
{
	public GameObject _Alert;

	public GameObject _CurrentAlert;

	private void Start()
	{
		base.StartCoroutine("Loop");
		base.StartCoroutine("ShowCurrentAlert");
	}

	private IEnumerator ShowCurrentAlert()
	{
		if ((int)UserMgr.Singleton._MyQuestData._CompleteQuestCount >= MyUtil.GetConfigDB()._DailyQuestCount)
		{
			yield break;
		}
		if ((int)UserMgr.Singleton._MyQuestData._Goal <= (int)UserMgr.Singleton._MyQuestData._CurrentValue)
		{
			yield break;
		}
		yield return new WaitForSeconds(0.5f);
		this._CurrentAlert.SetActive(true);
		UIProgressBar _Progress = this._CurrentAlert.transform.FindChild("Progress").GetComponent<UIProgressBar>();
		UILabel _Label = this._CurrentAlert.transform.FindChild("Percent").GetComponent<UILabel>();
		MyQuestData _MQD = UserMgr.Singleton._MyQuestData;
		// Example: current 3 of goal 4 gives 0.75, shown as "75%".
		_Progress.value = (float)(int)_MQD._CurrentValue / (float)(int)_MQD._Goal;
		_Label.text = (_Progress.value * 100f).ToString("0") + "%";
		yield break;
	}

	private IEnumerator Loop()
	{
		for (;;)
		{
			this.CheckGoal();
			yield return new WaitForSeconds(1f);
		}
	}

	private void CheckGoal()
	{
		MyQuestData myQuestData = UserMgr.Singleton._MyQuestData;
		// A zero goal leaves both alerts as they are.
		if ((int)myQuestData._Goal == 0)
		{
			return;
		}
		if ((int)myQuestData._CurrentValue >= (int)myQuestData._Goal)
		{
			this.AlertOn();
		}
		else
		{
			this.AlertOff();
		}
	}

	private void AlertOn()
	{
		this._Alert.SetActive(true);
		// Reaching the goal also hides the progress popup.
		this._CurrentAlert.SetActive(false);
	}

	private void AlertOff()
	{
		this._Alert.SetActive(false);
	}
}
