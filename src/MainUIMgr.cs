/*
 * Runs the main gameplay HUD: the stage title, the remaining-time label, the HP and exp bars, the
 * combo and monster counters, a fading message log, the speed-up and auto-play buttons, and
 * overlays such as the pause, clear and league screens. Most game state comes from MainSceneMgr's
 * singleton and its static stage data, and other code reaches this class through the static
 * Singleton set in Awake. Awake picks the speed-up widget for the stage mode. Start then loads top
 * info, lays out the auto-play buttons and launches SetAutoPlay, which waits for the scene and its
 * character before applying the saved auto-play flag. Update refreshes the time label every frame,
 * and the timed displays are coroutines started by name so they can be stopped by name.
 */
using UnityEngine;
using System.Collections;
using MNData;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainUIMgr : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it stays null until this component has awoken.
	/// </summary>
	public static MainUIMgr Singleton = null;

	public UseItemMgr _UseItemMgr;

	public GameObject _MainUI;
	public GameObject _EffectUI;

	public GameObject _WorldUI;
	public GameObject _DamageUI;
	public UILabel _MonsterCountLabel;
	public UILabel _LateTimeLabel;

	public GameObject _ComboUI;
	UILabel _ComboLabel;

	public GameObject _MyLogUI;
	TweenAlpha _LogTA;
	UIGrid _LogGrid;
	UITable _LogTable;

	GameObject _LogGridObj;

	public GameObject _WarningUI;
	public GameObject _NexeWaveUI;

	/// <summary>
	/// True from the log panel's fade-in until LogUIHide hides it; it keeps each new message from
	/// replaying the fade-in.
	/// </summary>
	bool _LogUIOn = false;

	public UILabel _StageTitleLabel;
	public UILabel _StageNameLabel;
	public GameObject _StageHardModeInfoObj;

	public UILabel _LvLabel;

	public GameObject _ZipzoogUI;
	public GameObject _PotionUI;

	public GameObject _ExpUIObj;
	UILabel _CurrentLvLabel;
	UILabel _ExpPercentLabel;
	UIProgressBar _ExpProgress;

	/// <summary>
	/// Set through SetMyPlayer, or lazily in TouchAttackBtn; ReloadCharExp reads it without a
	/// check, so one of those must run first.
	/// </summary>
	Player _MyPlayer;

	TweenAlpha _LateTimeTweenAlpha;

	GameObject _SpeedUpUI;
	public GameObject _SpeedUpUIObj;

	public GameObject _AutoPlayUI;
	public GameObject _AutoPlayInfo;

	public GameObject _BuffIconGrid;

	LineRenderer _LineRenderer;
	/// <summary>
	/// Loop condition of AutoSetLine; HideLine clears it so the coroutine ends on its next frame
	/// and disables the renderer.
	/// </summary>
	bool _SetLine = false;

	public GameObject _FireObj;

	public GameObject[] _HideInLatterBoxUI;
	public GameObject[] _HideUIInPvp;
	public GameObject _LetterBoxUI;

	public GameObject _MyHpUI;

	GameObject _LeagueLoadingObj;

	public GameObject _UseItemUI;

	/// <summary>
	/// Counts messages added since the last reposition; StartLog uses it to lengthen its wait and
	/// then resets it to 0.
	/// </summary>
	int _LogCount = 0;

	public GameObject _DevilTalkUI;

	void Awake () {

		// Runs before Singleton is assigned and reads MainSceneMgr._StageData, so that static data
		// must already be set when this object awakes.
		ShowSpeedUpUI();

		Singleton = GetComponent<MainUIMgr>();
		_LateTimeTweenAlpha = _LateTimeLabel.GetComponentInParent<TweenAlpha>();

	}

	void Start () {
		UserMgr.Singleton.LoadTopInfo();
		ShowAutoPlayUI();
		StartCoroutine("SetAutoPlay");
	}

	/// <summary>
	/// Waits half a second, then shows a random set of localized lines, one every 4 seconds with
	/// the typewriter restarted, until the next key is missing; it then plays the panel's slide
	/// tween in reverse. Callers must run it with StartCoroutine.
	/// </summary>
	public IEnumerator ShowDevilTalk () {
		
		yield return new WaitForSeconds(0.5f);

		_DevilTalkUI.SetActive(true);

		UILabel _Talk = _DevilTalkUI.transform.FindChild("UI/Talk").GetComponent<UILabel>();
		TypewriterEffect _TE = _DevilTalkUI.transform.FindChild("UI/Talk").GetComponent<TypewriterEffect>();

		// The int overload of Random.Range excludes its upper bound, so this gives set numbers 1
		// to 7.
		int _RandomCode = Random.Range(0, 7) + 1;
		string _Code = "Devil_Stage_Talk";

		int _Index = 0;
		while(true) {

			_Index++;

			string _TalkCode = string.Format("{0}_{1}_{2}", _Code, _RandomCode.ToString("00"), _Index.ToString("00"));
			// Stops at the first missing index, so a set's lines must be numbered without gaps
			// from 01; if 01 is missing, no line is shown.
			if (MyUtil.CheckLocalizeText(_TalkCode) == false) {
				break;
			}

			_Talk.text = MyUtil.GetLocalizeTextWithKey(_TalkCode);

			_TE.ResetToBeginning();

			yield return new WaitForSeconds(4.0f);
			
		}

		_DevilTalkUI.transform.FindChild("UI").GetComponent<TweenPosition>().PlayReverse();
	}


	public void SetMyHpUI () {
		StartCoroutine("ShowMyHp");
	}

	/// <summary>
	/// Polls the player's HP every frame with no exit; max HP is computed once when the loop
	/// starts.
	/// </summary>
	IEnumerator ShowMyHp () {
		Player _Player = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();

		UIProgressBar _UIPB = _MyHpUI.GetComponent<UIProgressBar>();
		UILabel _CurrentHpLabel = _MyHpUI.transform.FindChild("HP").GetComponent<UILabel>();

		int _MaxHP = MyUtil.GetMaxHP(_Player._CharData);

		while (true) {
			_CurrentHpLabel.text = _Player._CharData._HP.ToString("n0");
			// HP 250 of a 1000 max gives a bar value of 0.25.
			_UIPB.value = (float)(int)_Player._CharData._HP / (float)_MaxHP;
			yield return null;
		}
	}

	public void ShowLeagueLoading () {
		// The reference is kept so HideLeagueLoading can deactivate this instance; it is not
		// destroyed.
		_LeagueLoadingObj = SimpleScript.MakeObjectWithParent("UI/League/LeagueLoading", MyUtil.GetMainUI());
	}

	public void HideLeagueLoading () {
		if (_LeagueLoadingObj != null) {
			_LeagueLoadingObj.SetActive(false);
		}
	}

	public void ShowLeagueResult (string sender) {

		// Zeroing the dummy's passive move speed stops it before the result screen appears.
		if (MainSceneMgr.Singleton._DummyPlayer != null) {
			MainSceneMgr.Singleton._DummyPlayer.GetComponent<Player>()._CharData._PassiveData._MoveSpeed = 0f;
		}


		GameObject _ResultUI = SimpleScript.MakeObjectWithParent("UI/League/LeagueResultUI", MyUtil.GetMainUI());
		_ResultUI.GetComponent<LeagueResultUI>().SetResult(sender);
	}

	public void SetPvpUI () {

		for (int i = 0; i < _HideUIInPvp.Length; i++) {
			_HideUIInPvp[i].SetActive(false);
		}

		_FireObj.SetActive(true);
		// The item-use buttons are shown only when the stage is in item mode.
		_UseItemUI.SetActive(MainSceneMgr._StageData._IsItemMode);

	}

	public void ShowLetterBox () {
		for (int i = 0; i < _HideInLatterBoxUI.Length; i++) {
			_HideInLatterBoxUI[i].SetActive(false);
		}

		_LetterBoxUI.SetActive(true);
	}

	/// <summary>
	/// For Story stages, the second underscore-separated part of the first stage code is read as a
	/// level; 1000 or more shows the hard-mode info and fire effect, so a code whose middle part is
	/// 1005 qualifies and one with 5 does not.
	/// </summary>
	void ShowHellMode () {
		if (MainSceneMgr._StageData._StageMode == StageMode.Story) {
			
			string _StageCode = MainSceneMgr._StageData._StageCodeList[0];
			// int.Parse throws if that part is not numeric or the code has no underscore.
			int _StageCodeLev = int.Parse(_StageCode.Split('_')[1]);

			if (_StageCodeLev >= 1000) {
				_StageHardModeInfoObj.SetActive(true);
				_FireObj.SetActive(true);
			}

		}
	}

	/// <summary>
	/// Draws a line between two transforms until HideLine is called; the LineRenderer is found once
	/// on the object named "LineMgr", and any running AutoSetLine is stopped first so only one
	/// coroutine moves the ends.
	/// </summary>
	public void ShowLine (Transform To, Transform From) {

		if (_LineRenderer == null) {
			_LineRenderer = GameObject.Find("LineMgr").GetComponent<LineRenderer>();
		}

		LinePostionData _LPD = new LinePostionData();
		_LPD._To = To;
		_LPD._From = From;

		_SetLine = true;

		StopCoroutine("AutoSetLine");
		StartCoroutine("AutoSetLine", _LPD);
	}

	public void HideLine () {
		_SetLine = false;
	}

	/// <summary>
	/// Positions are read every frame, so the line follows moving transforms; point 0 is the From
	/// end and point 1 the To end.
	/// </summary>
	IEnumerator AutoSetLine (LinePostionData LineData) {

		_LineRenderer.enabled = true;

		while (_SetLine == true) {
			_LineRenderer.SetPosition(1, LineData._To.position);
			_LineRenderer.SetPosition(0, LineData._From.position);

			yield return null;
		}

		_LineRenderer.enabled = false;

	}

	/// <summary>
	/// Gives each child of the buff grid the config value at the same index, rounded with no
	/// decimals, such as 12.6 shown as "13%"; the config array needs at least as many entries as
	/// there are children.
	/// </summary>
	void ShowBuffValue () {

		int _IconCount = _BuffIconGrid.transform.childCount;

		for (int i = 0; i < _IconCount; i++) {
			
			_BuffIconGrid.transform.GetChild(i).FindChild("Value").GetComponent<UILabel>().text = MyUtil.GetConfigDB()._StageBuffValue[i].ToString("0") + "%";

		}
	}

	public void TouchHideAutoPlay () {
		MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "No_AutoPlay_01");
	}

	/// <summary>
	/// Polls every 0.1 s until the scene singleton and its character exist, because SetAutoPlayMode
	/// reaches the character's AI object.
	/// </summary>
	IEnumerator SetAutoPlay () {

		//wait for mainscenemgr
		while(true) {
			if (MainSceneMgr.Singleton != null) {
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}
		
		while(true) {
			if (MainSceneMgr.Singleton._MyChar != null) {
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
		}

		// The saved flag is applied only in Delivery, Story and Infinity; other modes keep the
		// buttons ShowAutoPlayUI set.
		if (MainSceneMgr._StageData._StageMode == StageMode.Delivery || MainSceneMgr._StageData._StageMode == StageMode.Story || MainSceneMgr._StageData._StageMode == StageMode.Infinity) {
			//오토모드
			if (MainSceneMgr._isAutoPlay == true) {
				SetAutoPlayMode(true);
			}
		}

	}

	/// <summary>
	/// Shows ON while auto-play is off and OFF while it is on, so the visible button is the action
	/// a tap takes; it also toggles the AI object and stores the flag that SetAutoPlay reads on
	/// start.
	/// </summary>
	void SetAutoPlayMode (bool IsOn) {

		_AutoPlayUI.transform.FindChild("ON").gameObject.SetActive(!IsOn);
		_AutoPlayUI.transform.FindChild("OFF").gameObject.SetActive(IsOn);
		_AutoPlayInfo.SetActive(IsOn);

		MainSceneMgr.Singleton._MyChar.GetComponent<Player>()._AI._gameObject.SetActive(IsOn);
		MainSceneMgr._isAutoPlay = IsOn;
	}

	public void TouchAutoPlayBtn (GameObject sender) {

		// A sender named "ON" turns auto-play on; any other name turns it off.
		if (sender.name == "ON") {
			SetAutoPlayMode(true);
		}
		else {
			SetAutoPlayMode(false);
		}

		MyAudioMgr.instance.PlaySound("Touch_01");
	}


	/// <summary>
	/// Dungeon uses SpeedUpType_1, gated by package_3; Story, Infinity and Delivery use
	/// SpeedUpType_2, gated by package_5. The widget is shown either way, at half alpha without the
	/// package, and TouchSpeedUpBtn then refuses the tap. Other modes leave _SpeedUpUI unset.
	/// </summary>
	void ShowSpeedUpUI () {

		if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon) {
			_SpeedUpUI = _SpeedUpUIObj.transform.FindChild("SpeedUpType_1").gameObject;

			if (MyUtil.CheckEventCode("package_3") == true) {
				_SpeedUpUI.SetActive(true);
				SetSpeedBtn();
			}
			else {
				_SpeedUpUI.SetActive(true);
				SetSpeedBtn();
				_SpeedUpUI.GetComponent<UIWidget>().alpha = 0.5f;
			}

		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Story || MainSceneMgr._StageData._StageMode == StageMode.Infinity || MainSceneMgr._StageData._StageMode == StageMode.Delivery) {
			_SpeedUpUI = _SpeedUpUIObj.transform.FindChild("SpeedUpType_2").gameObject;

			SetSpeedBtn();

			if (MyUtil.CheckEventCode("package_5") == true) {
				_SpeedUpUI.SetActive(true);
			}
			else {
				_SpeedUpUI.SetActive(true);
				_SpeedUpUI.GetComponent<UIWidget>().alpha = 0.5f;
			}
		}

	}

	/// <summary>
	/// Dungeon hides all three buttons; Story and Infinity show the Hide placeholder when
	/// CheckNewStage is true for the first stage code, and ON otherwise; Delivery deactivates the
	/// whole panel; other modes show ON.
	/// </summary>
	void ShowAutoPlayUI () {

		if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon) {
			_AutoPlayUI.transform.FindChild("ON").gameObject.SetActive(false);
			_AutoPlayUI.transform.FindChild("OFF").gameObject.SetActive(false);
			_AutoPlayUI.transform.FindChild("Hide").gameObject.SetActive(false);
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Story || MainSceneMgr._StageData._StageMode == StageMode.Infinity) {

			if (MyUtil.CheckNewStage(MainSceneMgr._StageData._StageCodeList[0]) == true) {
				//off, on false
				_AutoPlayUI.transform.FindChild("ON").gameObject.SetActive(false);
				_AutoPlayUI.transform.FindChild("OFF").gameObject.SetActive(false);

				_AutoPlayUI.transform.FindChild("Hide").gameObject.SetActive(true);
			}
			else {
				_AutoPlayUI.transform.FindChild("ON").gameObject.SetActive(true);

				_AutoPlayUI.transform.FindChild("Hide").gameObject.SetActive(false);
				_AutoPlayUI.transform.FindChild("OFF").gameObject.SetActive(false);
			}
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Delivery) {
			_AutoPlayUI.SetActive(false);
		}
		else {
			_AutoPlayUI.transform.FindChild("ON").gameObject.SetActive(true);
			_AutoPlayUI.transform.FindChild("OFF").gameObject.SetActive(false);
			_AutoPlayUI.transform.FindChild("Hide").gameObject.SetActive(false);
		}

		// Runs after the mode branches so it overrides them, though in Delivery the panel itself
		// stays inactive.
		if(CustomData._AlwaysAutoPlay) {
			_AutoPlayUI.transform.FindChild("ON").gameObject.SetActive(true);
			_AutoPlayUI.transform.FindChild("Hide").gameObject.SetActive(false);
			_AutoPlayUI.transform.FindChild("OFF").gameObject.SetActive(false);
		}
	}

	public void TouchSpeedUpBtn (GameObject sender) {

		string _EventCode = string.Empty;

		if (MainSceneMgr._StageData._StageMode == StageMode.Story || MainSceneMgr._StageData._StageMode == StageMode.Infinity || MainSceneMgr._StageData._StageMode == StageMode.Delivery) {
			_EventCode = "package_5";
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon) {
			_EventCode = "package_3";
		}

		// Without the package it shows an alert and leaves the speed unchanged; otherwise the
		// button's name selects the speed.
		if (MyUtil.CheckEventCode(_EventCode) == false) {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "Err_Package_02");
			return;
		}

		SetGameSpeed(sender.name);

		MyAudioMgr.instance.PlaySound("Touch_01");
	}

	/// <summary>
	/// "1" sets a 1.8 time scale and "2" restores 1.0; the scale is mirrored into MainSceneMgr
	/// along with the speed-up flag. Any other string changes nothing but still refreshes the
	/// buttons.
	/// </summary>
	public void SetGameSpeed (string sender) {
		float _MaxGameSpeed = 1.8f;

		if (sender.Equals("1")) {
			Time.timeScale = _MaxGameSpeed;
			MainSceneMgr._GameSpeed = Time.timeScale;
			MainSceneMgr._OnGameSpeedUp = true;
			print ("Asdfasdf");
		}
		else if (sender.Equals("2")) {
			//=> 기본 변경
			Time.timeScale = 1.0f;
			MainSceneMgr._GameSpeed = Time.timeScale;
			MainSceneMgr._OnGameSpeedUp = false;
		}

		SetSpeedBtn();
	}

	/// <summary>
	/// Hides every child, then shows "1" at normal speed and "2" at any other scale, so the shown
	/// button is the one that switches to the other speed.
	/// </summary>
	void SetSpeedBtn () {

		float _TmpGameSpeed = Time.timeScale;

		SimpleScript.AllHideChildren(_SpeedUpUI.transform);

		// Exact float comparison matches here because SetGameSpeed assigns the literal 1.0f.
		if (_TmpGameSpeed == 1.0f) {
			_SpeedUpUI.transform.FindChild("1").gameObject.SetActive(true);
		}
		else {
			_SpeedUpUI.transform.FindChild("2").gameObject.SetActive(true);
		}

	}


	void Update () {
		SetLateTimeLabel();

	}

	/// <summary>
	/// Looks up the child widgets once, then fills the bar with the exp divided by the max exp of
	/// the character's DB row.
	/// </summary>
	public void ReloadCharExp () {

		if (_CurrentLvLabel == null) {
			_CurrentLvLabel = _ExpUIObj.transform.FindChild("Lv").GetComponent<UILabel>();
		}

		if (_ExpProgress == null) {
			_ExpProgress = _ExpUIObj.transform.FindChild("Progress").GetComponent<UIProgressBar>();
		}

		if (_ExpPercentLabel == null) {
			_ExpPercentLabel = _ExpUIObj.transform.FindChild("Percent").GetComponent<UILabel>();
		}

		_CurrentLvLabel.text = "Lv." + _MyPlayer._CharData._Level.ToString();

		int _MaxExp = G2U._Char_DB.GetRow(_MyPlayer._CharData.GetCharDBCode())._MaxExp;
		_ExpProgress.value = (float)(int)_MyPlayer._CharData._Exp / (float)_MaxExp;

		// Truncation keeps 99.9% from showing as 100%; a value of 0.456 shows "45%".
		_ExpPercentLabel.text = System.Math.Truncate(_ExpProgress.value * 100f).ToString("0") + "%";
	}

	public void ShowInfinityStageName (string StageCode) {

		// The second part of the code is a 1-based index, so a middle part of 3 reads element 2 of
		// the cleared list.
		int _Lev = int.Parse(StageCode.Split('_')[1]);
		_StageTitleLabel.text = "Potal-" + UserMgr.Singleton._ClearInfinityStageIndex[_Lev -1];
		_StageNameLabel.text = MyUtil.GetStageName(StageCode);
	}

	public void ShowStageName (string StageCode) {

		if (MainSceneMgr._StageData._StageMode == StageMode.Story) {

			// The level is shown modulo 1000, so "A_1012_3" and "A_12_3" both give the title "A
			// 12-3"; modes other than Story and Delivery leave both labels unchanged.
			int _Lev = int.Parse(StageCode.Split('_')[1]) % 1000;
			_StageTitleLabel.text = string.Format("{0} {1}-{2}", StageCode.Split('_')[0], _Lev.ToString(), StageCode.Split('_')[2]);
			_StageNameLabel.text = MyUtil.GetStageName(StageCode);

		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Delivery) {
			_StageTitleLabel.text = MyUtil.GetLocalizeTextWithKey("Delivery_Alert_04");
			_StageNameLabel.text = MyUtil.GetStageName(StageCode);
		}

	}

	public void ShowDungeonFloor (int DungeonFloor) {
		_StageTitleLabel.text = string.Empty;

		string _Floor = MyUtil.GetLocalizeTextWithKey("DungeonFloor_01");

		// The bracketed hex is an NGUI color tag on the floor number; floor 1200 appends " 1,200F"
		// after the localized prefix.
		_Floor = _Floor + "[ff3333] " + DungeonFloor.ToString("n0") + "F";

		_StageNameLabel.text = _Floor;
	}

	public void HidePotionUI () {
		_PotionUI.SetActive(false);
	}

	public void SetMyPlayer (Player MyPlayer) {
		_MyPlayer = MyPlayer;
	}

	public void TouchAttackBtn () {

		if (_MyPlayer == null) {
			_MyPlayer = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();
		}

		_MyPlayer.StartAttack();
	}

	void SetLateTimeLabel () {
		// Runs every frame from Update; at 10 whole seconds or fewer the label turns red, and
		// nothing here sets it back.
		_LateTimeLabel.text = SimpleScript.ConvertToTime((int)MainSceneMgr.Singleton._LateSec);

		if ((int)MainSceneMgr.Singleton._LateSec <= 10) {
			_LateTimeLabel.color = Color.red;
		}

		// Once the map is cleared, the label's fade tween is enabled.
		if (MainSceneMgr.Singleton._MapClear == true) {
			_LateTimeTweenAlpha.enabled = true;
		}
	}

	public void ShowZipjoonUI () {
		// Deactivating before activating fires OnEnable again, so its effects replay even if the
		// object was already on; the damage and combo UI do the same.
		_ZipzoogUI.SetActive(false);
		_ZipzoogUI.SetActive(true);
	}

	public void ShowLog (MyLogType LogType, string Text) {

		LogData _LogData = new LogData();
		_LogData.LogType = LogType;
		_LogData.Text = Text;

		// The message travels as one LogData because a coroutine started by name takes a single
		// argument.
		StartCoroutine("StartLog", _LogData);
	}

	/// <summary>
	/// The first call caches the tween, grid and table, and entries are parented under the table's
	/// object.
	/// </summary>
	IEnumerator StartLog (LogData MyLogData) {

		if (_LogGridObj  == null) {
			_LogTA = _MyLogUI.GetComponent<TweenAlpha>();
			_LogGrid = _MyLogUI.GetComponentInChildren<UIGrid>();
			_LogTable = _MyLogUI.GetComponentInChildren<UITable>();

			_LogGridObj = _LogTable.gameObject;
		}

		_MyLogUI.SetActive(true);

		if (_LogUIOn == false) {
			_LogTA.ResetToBeginning();
			_LogTA.PlayForward();
			_LogUIOn = true;
		}

		GameObject _TmpLogUI = SimpleScript.MakeObjectWithParent("UI/MainScene/LogText", _LogGridObj);

		_LogCount++;
	
		_TmpLogUI.GetComponent<LogText>().SetLogText(MyLogData.LogType, MyLogData.Text);
		// First sibling puts the newest entry at the top.
		_TmpLogUI.transform.SetAsFirstSibling();

		// Waits 0.01 s per pending message before Reposition; with three messages in one frame the
		// waits are 0.01, 0.02 and 0.03 s.
		yield return new WaitForSeconds(_LogCount * 0.01f);

		_LogTable.Reposition();

		StopCoroutine("LogUIHide");
		// Restarting the timer means the panel hides 7 seconds after the last message.
		StartCoroutine("LogUIHide");

		_LogCount = 0;
	}

	/// <summary>
	/// Waits a frame, shows the banner, then after 3 seconds enables its fade tween; ShowWarningUI
	/// follows the same steps.
	/// </summary>
	public IEnumerator ShowNextWaveUI () {

		yield return null;

		_NexeWaveUI.SetActive(true);

		yield return new WaitForSeconds(3.0f);

		_NexeWaveUI.GetComponent<TweenAlpha>().enabled = true;

	}

	public IEnumerator ShowWarningUI () {

		yield return null;

		_WarningUI.SetActive(true);

		yield return new WaitForSeconds(3.0f);

		_WarningUI.GetComponent<TweenAlpha>().enabled = true;

	}

	IEnumerator LogUIHide () {

		yield return new WaitForSeconds(7.0f);

		// After a map clear the panel stays visible and _LogUIOn stays true.
		if (MainSceneMgr.Singleton._MapClear == true) {
			yield break;
		}

		_LogUIOn = false;

		_MyLogUI.SetActive(false);
	}


	public void SetPause () {

		FIFO _Cur = _EffectUI.GetComponentInChildren<FIFO>();

		// The pause screen is only created when no FIFO component exists under the effect UI.
		if (_Cur == null) {
			SimpleScript.MakeObjectWithParent("UI/MainScene/PauseUI", _MainUI);
		}
	}

	public void ShowDamageScreenEffect () {
		
		_DamageUI.SetActive(false);
		_DamageUI.SetActive(true);

	}

	public void ReloadMonsterCount () {
		int _Count = MainSceneMgr.Singleton._MonsterList.Count;
		_MonsterCountLabel.text = _Count.ToString("n0");
	}

	public void ShowCombo () {
		//이펙트 재생

		_ComboUI.SetActive(false);
		_ComboUI.SetActive(true);

		if (_ComboLabel == null) {
			_ComboLabel = _ComboUI.GetComponentInChildren<UILabel>();
		}

		_ComboLabel.text = MainSceneMgr.Singleton._UserCombo.ToString("n0") + " Combo";
	}

	public void ShowClearUI () {
		SimpleScript.MakeObjectWithParent("UI/MainScene/StageClearUI", _MainUI);

		StartCoroutine("PlayerMoveStop");
	}

	/// <summary>
	/// One frame after the clear screen is created, every player stops moving and attacking.
	/// </summary>
	IEnumerator PlayerMoveStop () {
		yield return null;

		for (int i = 0; i < MainSceneMgr.Singleton._PlayerList.Count; i++) {
			MainSceneMgr.Singleton._PlayerList[i]._Go = false;
			MainSceneMgr.Singleton._PlayerList[i]._AtkStop = true;
		}
	}
}
