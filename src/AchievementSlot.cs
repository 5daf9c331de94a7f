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
	MyAchievementData _MAD;
	public UILabel _ValueLabel;

	void Start ()
	{
	}

	public void SetAchievementData (MyAchievementData AchievementData)
	{
		_MAD = AchievementData;

		SetMyAchievementData ();
		SetGoalReward ();
		ShowInfo ();
		ShowBtn ();
	}

	void SetMyAchievementData ()
	{
		for (int i = 0; i < UserMgr.Singleton._AchievementList.Count; i++) {
			if (UserMgr.Singleton._AchievementList [i]._AchievementCode.Equals (_MAD._AchievementCode)) {
				_MAD = UserMgr.Singleton._AchievementList [i];
				break;
			}
		}


		_LastLv = G2U._Achievement_DB.GetRow (_MAD._AchievementCode)._Goal.Count;
	}

	void SetGoalReward ()
	{
		if (CheckDone ()) {
			_MAD._Goal = 0;
			_RewardValue = 0;
		} else {
			_RewardValue = G2U._Achievement_DB.GetRow (_MAD._AchievementCode)._Reward [_MAD._Lv - 1];
		}
	}

	void ShowInfo ()
	{
		string _AchievementKey = G2U._Achievement_DB.GetRow(_MAD._AchievementCode)._Name;
		string _TitleKey = "Achievement/" + _AchievementKey;
		string _InfoKey = "Achievement/Info_" + _AchievementKey;
		_Title.text = MyUtil.GetLocalizeTextWithKey (_TitleKey) + " (Lv." + _MAD._Lv + ")";
		_InfoText.text = MyUtil.GetLocalizeTextWithKey (_InfoKey, _MAD._Goal.ToString ("n0"));
		
		if (CheckDone ()) {

			_Done.SetActive (true);
			_Title.text = MyUtil.GetLocalizeTextWithKey (_TitleKey);
			_InfoText.text = MyUtil.GetLocalizeTextWithKey (_InfoKey, "-");
			_RewardLabel.text = "-";
			_Progress.value = 1.0f;
			_PercentLabel.text = "100%";

		} else {
			_RewardLabel.text = _RewardValue.ToString ("n0");
			_Progress.value = (float)_MAD._CurrentValue / (float)_MAD._Goal;

			long _RealValue = _MAD._CurrentValue;
			_RealValue = System.Math.Min (_RealValue, _MAD._Goal);
			_ValueLabel.text = "(" + _RealValue.ToString("n0") + "/" +  _MAD._Goal.ToString ("n0") + ")";

			_PercentLabel.text = (_Progress.value * 100).ToString ("0.0") + "%";
		}

	}

	void ShowBtn ()
	{
		if (CheckDone ()) {
			_RewardBtn.SetActive (false);
			_NoRewardBtn.SetActive (true);
		} else {
			if (_MAD._Goal <= _MAD._CurrentValue) {
				_RewardBtn.SetActive (true);
				_NoRewardBtn.SetActive (false);

				// 정렬시키기
				transform.SetAsFirstSibling ();
				transform.parent.GetComponent <UIGrid> ().Reposition ();
				
			} else {
				_RewardBtn.SetActive (false);
				_NoRewardBtn.SetActive (true);
			}
		}
	}

	public void TouchGetReward ()
	{
		if (_MAD._Goal <= _MAD._CurrentValue) {
			GetReward ();
			MyUtil.ShowAlertWithLocalizeKey (AlertType.Normal, "UseItem_03");
		}
		
		ReloadSlot ();
		UserMgr.Singleton.SaveUserData ();
	}

	public bool TouchAllDone ()
	{
		if (_MAD._Done) {
			return false;
		} else {
			if (_MAD._Goal <= _MAD._CurrentValue) {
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
		if (!_MAD._AchievementCode.Equals ("Achievement_04")) {		// 절약의 끝은...
			_MAD._CurrentValue = 0;
		}

		UserMgr.Singleton.AddCash (_RewardValue);
		_MAD._Lv++;
	
		if (_MAD._Lv <= _LastLv) {
			_MAD._Goal = G2U._Achievement_DB.GetRow (_MAD._AchievementCode)._Goal [_MAD._Lv - 1];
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
		if (_MAD._Done) {
			return true;
		} else {
			if (_MAD._Lv > _LastLv) {
				_MAD._Done = true;
				return true;
			} else {
				return false;
			}
		}
	}
}
