/*
 * Shows one achievement row: its localized title and level, goal text, progress bar, cash reward
 * and claim button. SetAchievementData and ReloadSlot run the same four steps in order. They swap
 * in the live entry from UserMgr's list, derive the reward from the achievement table, and then
 * fill the labels and buttons. Claiming adds the level's cash, raises the level and loads the next
 * goal. Once the level passes the table's goal count, the slot shows as finished.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementSlot : MonoBehaviour
{
	public UILabel _Title;
	public UILabel _InfoText;
	public UILabel _RewardLabel;
	public GameObject _RewardBtn;
	public GameObject _NoRewardBtn;
	public UIProgressBar _Progress;
	public UILabel _PercentLabel;
	public GameObject _Done;

	int _LastLv = 0;
	ObscuredInt _RewardValue;
	MyAchievementData _AchievementData;
	public UILabel _ValueLabel;

	void Start ()
	{
	}

	public void SetAchievementData (MyAchievementData AchievementData)
	{
		_AchievementData = AchievementData;

		SetMyAchievementData ();
		SetGoalReward ();
		ShowInfo ();
		ShowBtn ();
	}

	void SetMyAchievementData ()
	{
		for (int i = 0; i < UserMgr.Singleton._AchievementList.Count; i++) {
			if (UserMgr.Singleton._AchievementList [i]._AchievementCode.Equals (_AchievementData._AchievementCode)) {
				_AchievementData = UserMgr.Singleton._AchievementList [i];
				break;
			}
		}


		// The number of goal levels in the table row. Levels start at 1, so a level of _LastLv + 1
		// means every goal is cleared.
		_LastLv = G2U._Achievement_DB.GetRow (_AchievementData._AchievementCode)._Goal.Count;
	}

	void SetGoalReward ()
	{
		if (CheckDone ()) {
			_AchievementData._Goal = 0;
			_RewardValue = 0;
		} else {
			// Rewards are indexed by level minus one, so at Lv 1 the reward is _Reward[0].
			_RewardValue = G2U._Achievement_DB.GetRow (_AchievementData._AchievementCode)._Reward [_AchievementData._Lv - 1];
		}
	}

	void ShowInfo ()
	{
		string _AchievementKey = G2U._Achievement_DB.GetRow(_AchievementData._AchievementCode)._Name;
		string _TitleKey = "Achievement/" + _AchievementKey;
		string _InfoKey = "Achievement/Info_" + _AchievementKey;
		_Title.text = MyUtil.GetLocalizeTextWithKey (_TitleKey) + " (Lv." + _AchievementData._Lv + ")";
		_InfoText.text = MyUtil.GetLocalizeTextWithKey (_InfoKey, _AchievementData._Goal.ToString ("n0"));
		
		if (CheckDone ()) {

			_Done.SetActive (true);
			_Title.text = MyUtil.GetLocalizeTextWithKey (_TitleKey);
			_InfoText.text = MyUtil.GetLocalizeTextWithKey (_InfoKey, "-");
			_RewardLabel.text = "-";
			_Progress.value = 1.0f;
			_PercentLabel.text = "100%";

		} else {
			_RewardLabel.text = _RewardValue.ToString ("n0");
			// This ratio can go above 1 when the current value passes the goal. The value label
			// below clamps with Math.Min, so 150 toward a goal of 100 shows (100/100).
			_Progress.value = (float)_AchievementData._CurrentValue / (float)_AchievementData._Goal;

			long _RealValue = _AchievementData._CurrentValue;
			_RealValue = System.Math.Min (_RealValue, _AchievementData._Goal);
			_ValueLabel.text = "(" + _RealValue.ToString("n0") + "/" +  _AchievementData._Goal.ToString ("n0") + ")";

			_PercentLabel.text = (_Progress.value * 100).ToString ("0.0") + "%";
		}

	}

	void ShowBtn ()
	{
		if (CheckDone ()) {
			_RewardBtn.SetActive (false);
			_NoRewardBtn.SetActive (true);
		} else {
			if (_AchievementData._Goal <= _AchievementData._CurrentValue) {
				_RewardBtn.SetActive (true);
				_NoRewardBtn.SetActive (false);

				// 정렬시키기
				transform.SetAsFirstSibling ();
				// A slot that can be claimed is moved to the top of its parent UIGrid, so ready
				// rewards are listed first. The parent must carry a UIGrid component.
				transform.parent.GetComponent <UIGrid> ().Reposition ();
				
			} else {
				_RewardBtn.SetActive (false);
				_NoRewardBtn.SetActive (true);
			}
		}
	}

	public void TouchGetReward ()
	{
		if (_AchievementData._Goal <= _AchievementData._CurrentValue) {
			GetReward ();
			MyUtil.ShowAlertWithLocalizeKey (AlertType.Normal, "UseItem_03");
		}
		
		// The slot reloads and saves even when nothing was claimed.
		ReloadSlot ();
		UserMgr.Singleton.SaveUserData ();
	}

	public bool TouchAllDone ()
	{
		// Returns true only when it claimed a reward. It shows no alert and does not save, leaving
		// both to the caller.
		if (_AchievementData._Done) {
			return false;
		} else {
			if (_AchievementData._Goal <= _AchievementData._CurrentValue) {
				GetReward ();
				ReloadSlot ();
				return true;
			} else {
				return false;
			}
		}
	}

	void GetReward ()
	{
		// After a claim, every achievement except Achievement_04 restarts its counter from zero.
		// Achievement_04 keeps its count toward the next goal.
		if (!_AchievementData._AchievementCode.Equals ("Achievement_04")) {		// 절약의 끝은...
			_AchievementData._CurrentValue = 0;
		}

		UserMgr.Singleton.AddCash (_RewardValue);
		_AchievementData._Lv++;
	
		// Past the last level, the goal is left unchanged. With _LastLv 3, claiming at Lv 3 sets
		// Lv 4 and skips the lookup, and the next CheckDone marks the entry done.
		if (_AchievementData._Lv <= _LastLv) {
			_AchievementData._Goal = G2U._Achievement_DB.GetRow (_AchievementData._AchievementCode)._Goal [_AchievementData._Lv - 1];
		}
	}

	void ReloadSlot ()
	{
		SetMyAchievementData ();
		SetGoalReward ();
		ShowInfo ();
		ShowBtn ();
	}
	
	bool CheckDone ()
	{
		if (_AchievementData._Done) {
			return true;
		} else {
			// Beyond reporting, this sets _Done once the level exceeds _LastLv, so later checks
			// return early.
			if (_AchievementData._Lv > _LastLv) {
				_AchievementData._Done = true;
				return true;
			} else {
				return false;
			}
		}
	}
}
