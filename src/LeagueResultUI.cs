/*
 * Shows the league match result and applies it to the saved league data. SetResult must store the
 * outcome before Start runs. Start stops and holds every player, counts the win or loss, awards
 * league exp, and redraws the exp bar, win and loss counts and rank icon. It then saves and counts
 * down _Count seconds before loading LeagueScene. A win also raises a league action alarm tagged
 * with the match mode.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class LeagueResultUI : MyClass
{
	public GameObject [] _WinUI;
	public GameObject [] _LoseUI;
	public GameObject _Exp;
	public GameObject _WinCount;
	
	bool _isWin;
	public bool _CustomLose = false;
	public UISprite _LeagueRankIcon;
	public UILabel _LeagueName;
	public UILabel _CountLabel;
	public ObscuredInt _Count;

	string _Result;

	void Start ()
	{
		Time.timeScale = 1;

		// Only the first LeagueResultUI found under the main UI survives. Any other copy destroys
		// itself and skips the rest of Start.
		LeagueResultUI [] _Ui = MyUtil.GetMainUI ().GetComponentsInChildren <LeagueResultUI> ();
		if (_Ui.Length >= 2 && _Ui [0] != this) {
			Destroy (gameObject);
			return;
		}

		if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.OneVsOne) {
			AllPlayerStop ();
		} else if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.TwoVsTwo) {
			AllPlayerStop ();
		}
		
		// _Result comes from SetResult, and only the exact string "win" counts as a win.
		if (_Result.Equals ("win")) {			// 승리
			
			MyAudioMgr.instance.PlaySound ("Level_Up");

			for (int i = 0; i < _WinUI.Length; i++) {
				_WinUI [i].SetActive (true);
			}
			
			_isWin = true;
			AllPlayerStop ();

			MyLeagueData _MyLeagueData = UserMgr.Singleton._MyLeagueData;
			// A win adds one to wins and removes one from losses, so 5 wins and 3 losses become 6
			// and 2.
			_MyLeagueData._WinCount += 1;
			_MyLeagueData._LoseCount -= 1;
			
			string _ActionCode = string.Empty;
			
			if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.OneVsOne) {
				_ActionCode = "1vs1";
			} else if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.TwoVsTwo) {
				_ActionCode = "2vs2";
			} else if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.FreeForAll) {
				_ActionCode = "FreeForAll";
			}
			
			ActionAlarm.Singleton.SetActionAlarm (ActionAlarmType.League, _ActionCode);

		} else {
			
			MyAudioMgr.instance.PlaySound ("Fail_02");

			for (int i = 0; i < _LoseUI.Length; i++) {
				_LoseUI [i].SetActive (true);
			}
			_isWin = false;
		}
		
		// Exp is applied before CheckLeagueLevel runs. The display methods run after it, so they
		// show the level and exp it leaves.
		AllCharHold ();
		GetExp ();
		MyUtil.CheckLeagueLevel ();
		ShowLeagueExp ();
		ShowWinCount ();
		ShowLeagueIcon ();
		
		UserMgr.Singleton.SaveUserData ();
		
		StartCoroutine ("StartCount");
	}

	IEnumerator StartCount ()
	{
		while (true) {
			// Counts down once per second from _Count and exits at zero. A start of 5 shows 5 to 1
			// before leaving, and a start of 0 leaves at once.
			if (_Count == 0) {
				break;
			}

			_CountLabel.text = _Count.ToString ();

			yield return new WaitForSeconds (1.0f);
			_Count--;
		}

		TouchExit ();
	}

	void AllCharHold ()
	{
		ObscuredInt _PlayerCount = MainSceneMgr.Singleton._PlayerList.Count;

		for (int i = 0; i < _PlayerCount; i++) {
			MainSceneMgr.Singleton._PlayerList [i].Hold ();
		}
	}

	void ShowLeagueIcon ()
	{
		ObscuredInt _Lv = UserMgr.Singleton._MyLeagueData._Lv;

		_LeagueRankIcon.spriteName = G2U._League_DB.GetRow ("League_Lv" + _Lv)._IconSprite;
		_LeagueRankIcon.MakePixelPerfect ();
	}
	
	public void TouchExit ()
	{
		SimpleScript.LoadScene ("LeagueScene");
	}

	void GetExp ()
	{
		if (_isWin) {
			string _LeagueCode = "League_Lv" + UserMgr.Singleton._MyLeagueData._Lv;
			ObscuredInt _RewardValue = G2U._League_DB.GetRow (_LeagueCode)._GetExp [0];
			// _GetExp[0] is the win reward and _GetExp[1] is subtracted from it. With 30 and 10,
			// exp rises by 20 while the label shows +30.
			ObscuredInt _MinusAbleValue = G2U._League_DB.GetRow (_LeagueCode)._GetExp [1];
			// The entry already added _MinusAbleValue; the win takes it back and pays the reward.
			ObscuredInt _RealRewardValue = _RewardValue - _MinusAbleValue;
			
			UserMgr.Singleton._MyLeagueData._Exp += _RealRewardValue;

			// 보상
			transform.FindChild ("UI/Win/ExpValue").GetComponent <UILabel> ().text = "+" + _RewardValue.ToString ("n0");
		} else {
			string _LeagueCode = "League_Lv" + UserMgr.Singleton._MyLeagueData._Lv;
			ObscuredInt _LoseReward = G2U._League_DB.GetRow (_LeagueCode)._GetExp [1];
			
			// A loss never changes exp here. A positive loss value appears on the win exp label,
			// and both UI pairs swap to their other element. A value of zero or below shows on the
			// lose label without a plus sign.
			if (_LoseReward > 0) {
				transform.FindChild ("UI/Win/ExpValue").GetComponent <UILabel> ().text = "+" + _LoseReward.ToString ("n0");

				_LoseUI [0].SetActive (false);
				_LoseUI [1].SetActive (true);

				_WinUI [0].SetActive (true);
				_WinUI [1].SetActive (false);
			} else {
				transform.FindChild ("UI/Lose/ExpValue").GetComponent <UILabel> ().text = _LoseReward.ToString ("n0");
			}
		}
	}

	void ShowWinCount ()
	{
		_WinCount.transform.FindChild ("Win").GetComponent <UILabel> ().text = UserMgr.Singleton._MyLeagueData._WinCount.ToString ("n0");
		_WinCount.transform.FindChild ("Lose").GetComponent <UILabel> ().text = UserMgr.Singleton._MyLeagueData._LoseCount.ToString ("n0");
	}

	void ShowLeagueExp ()
	{
		ObscuredInt _Lv = UserMgr.Singleton._MyLeagueData._Lv;
		ObscuredInt _MaxValue = G2U._League_DB.GetRow ("League_Lv" + _Lv)._MaxExp;

		// Progress is exp over the level's max exp, so 45 of 150 gives 0.3, shown as "30%".
		ObscuredFloat _Percent = (float)UserMgr.Singleton._MyLeagueData._Exp / (float)_MaxValue;
		_Exp.GetComponent <UIProgressBar> ().value = _Percent;
		_Exp.transform.FindChild ("Percent").GetComponent <UILabel> ().text = (_Percent * 100).ToString ("0") + "%";
		_Exp.transform.FindChild ("Detail").GetComponent <UILabel> ().text = "(" + UserMgr.Singleton._MyLeagueData._Exp.ToString ("n0") + "/" + _MaxValue.ToString ("n0") + ")";
		
		_LeagueName.text = MyUtil.GetLeagueLvName (_Lv);
	}

	void AllPlayerStop ()
	{
		ObscuredInt _PlayerCount = MainSceneMgr.Singleton._PlayerList.Count;
		
		for (int i = 0; i < _PlayerCount; i++) {
			MainSceneMgr.Singleton._PlayerList [i]._Go = false;
			MainSceneMgr.Singleton._PlayerList [i]._AtkStop = true;
		}
	}
	
	public void SetResult (string Result)
	{
		_Result = Result;
	}
	
	bool CheckWin ()
	{
		// A forced loss overrides everything. In OneVsOne and FreeForAll, the result then depends
		// only on whether the player's own character has died.
		if (_CustomLose) {
			return false;
		}
		
		if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.OneVsOne || 
		    MainSceneMgr._StageData._LeagueMode == MyLeagueMode.FreeForAll) {
			
			if (MainSceneMgr.Singleton._MyChar.GetComponent <Player> ()._IsDie) {
				return false;
			} else {
				return true;
			}
		} else if (MainSceneMgr._StageData._LeagueMode == MyLeagueMode.TwoVsTwo) {	// 2vs2에서 승리
			ObscuredInt _PlayerCount = MainSceneMgr.Singleton._PlayerList.Count;
			ObscuredInt _MyTeamCount = 0;
			ObscuredInt _EnemyTeamCount = 0;
			
			for (int i = 0; i < _PlayerCount; i++) {
				if (MainSceneMgr.Singleton._PlayerList [i]._IsDie) {
					
					if (MainSceneMgr.Singleton._PlayerList [i]._Type == MyCharType.My) {
						_MyTeamCount++;
					}
					
					if (MainSceneMgr.Singleton._PlayerList [i]._Type == MyCharType.Monster) {
						_EnemyTeamCount++;
					}
				}
			}
			
			if (_EnemyTeamCount > 2) {
				return false;
			} else {
				return true;
			}
		} else {
			return false;
		}
	}
}
