/*
 * Runs the league lobby. On start it plays the theme and checks a remote flag that can close PVP.
 * It then requests the server time and waits for it, ends or resets the weekly season, shows the
 * season dates, uploads the player's rank entry, and downloads and draws the top four players.
 * Each network step is a coroutine awaited in turn, so the rank download starts only after the
 * upload finishes. Afterwards it refreshes league level, stats and HP and saves. When
 * _ResetServerPlayerList is set, it also uploads bot player lists for 15 levels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

public class LeagueMgr : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this field, so it holds the most recently awakened instance.
	/// </summary>
	public static LeagueMgr Singleton = null;

	public GameObject _MainUI;
	public GameObject [] _RankObj;
	public UILabel _TimeLabel;
	public GameObject _MainBtn;
	public GameObject _BattleBtnLock;
	public GameObject _CloseUI;
	public ObscuredBool _ResetServerPlayerList = false;

	public List<ServerPlayer> _LeagueRankList = new List<ServerPlayer> ();

	void Awake ()
	{
		Singleton = this;
	}

	IEnumerator Start ()
	{
		MyAudioMgr.instance.PlayMusic ("Theme_01");

		_BattleBtnLock.SetActive (false);
		SetMainBtn ();
		Time.timeScale = 1;

		// 라이브 체크
		yield return StartCoroutine ("CheckPVPOpen");

		// 현재시간확인
		MyUtil.CheckServerTime (true, false);
		
		// 시즌종료 체크
		yield return StartCoroutine ("CheckFinish");

		// 날짜 표시
		ShowTime ();
		
		// 나의 정보 저장
		yield return StartCoroutine ("SetMyServerPlayerData");
		
		// 랭크 불러오기
		yield return StartCoroutine ("GetLeagueRank");

		// 캐릭터정보갱신
		MyUtil.CheckLeagueLevel ();
		MyUtil.ReloadCharStat ();
		UserMgr.Singleton.FullChargeHp ();
		UserMgr.Singleton.SaveUserData ();

		// Bot lists are uploaded last, only after the user data has been saved.
		if (_ResetServerPlayerList) {
			yield return StartCoroutine ("ResetPvpPlayerList");
		}
	}

	IEnumerator CheckPVPOpen ()
	{
		string _Url = "https://game-server.example/IB/TXT/PVP_Lock.txt"; // live
		WWW _www = new WWW (_Url);
		yield return _www;
		
		// A failed request leaves PVP open. Only a trimmed body of exactly "0" shows the closed
		// UI.
		if (_www.error == null) {
			
			string _Text = _www.text;
			_Text = _Text.Trim ();
			
			if (_Text.Equals ("0")) {
				_CloseUI.SetActive (true);
			}
		}
	}

	void SetMainBtn ()
	{
		if (MyUtil.CheckNoAdMob ()) {	// 광고가 없으면
			_MainBtn.transform.localPosition = new Vector3 (0, 20, 0);
		}
	}

	// 리그 유저정보 보기
	public void ShowAnotherPlayerUI (GameObject sender)
	{
		// Rank buttons are named by their 1-based rank, so a button named "3" reads
		// _LeagueRankList[2]. Buttons past the end of the loaded list do nothing.
		int _Index = int.Parse (sender.name) - 1;

		if (_LeagueRankList.Count < _Index + 1) {
			return;
		}

		ServerPlayer _ServerPlayer = _LeagueRankList [_Index];

		// Tapping the player's own entry shows an alert instead of opening a profile.
		if (_ServerPlayer._UniqueID.Equals ((string)UserMgr.Singleton._UniqueId)) {
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "Me_01");
			return;
		}

		GameObject _AnotherPlayerUI = SimpleScript.MakeObjectWithParent ("UI/Lobby/AnotherPlayerUI", MyUtil.GetMainUI ());
		_AnotherPlayerUI.GetComponent <AnotherPlayerUI> ().SetServerPlayer (_ServerPlayer);
	}

	void ShowTime ()
	{
		// 리그 시작시간
		System.DateTime _StartDate = System.DateTime.Parse (UserMgr.Singleton._MyLeagueData._StartDate);
		// The displayed range is seven days from the start date. CheckFinish treats day 6 as the
		// last day, so a season starting on day 0 is shown as day 0 ~ day 7.
		System.DateTime _EndDate = _StartDate.AddDays (7);

		string _CountryCode = UserMgr.Singleton._CountryCode.ToString ();

		_TimeLabel.text = SimpleScript.ConvertDateTimeToString(_StartDate, _CountryCode) + " ~ " + SimpleScript.ConvertDateTimeToString(_EndDate, _CountryCode);
	}

	IEnumerator CheckFinish ()
	{
		while (true) {
			// Waits until the server time requested in Start has arrived, since
			// MyServerTime._CurrentTime is read right after.
			if (MyServerTime._isDone) {
				break;
			}
			
			yield return new WaitForSeconds (0.1f);
		}

		// 리그 시작시간
		System.DateTime _StartDate = System.DateTime.Parse (UserMgr.Singleton._MyLeagueData._StartDate);
		System.DateTime _EndDate = _StartDate.AddDays (6);
		
		// 마지막날
		if (MyServerTime._CurrentTime.Date == _EndDate.Date) {
			// On the last day, battles are locked unless CustomData._ClonePVP is set. Players with
			// zero rank point skip the season-end popup.
			_BattleBtnLock.SetActive (true);
			
			if (CustomData._ClonePVP) {
				_BattleBtnLock.SetActive (false);
			}

			if (MyUtil.GetLeagueRankPoint () == 0) {
				yield break;
			}

			// 시즌 종료 알림
			SimpleScript.MakeObjectWithParent ("UI/League/FinishLeagueUI", MyUtil.GetMainUI ());
		}
		
		else if (MyServerTime._CurrentTime.Date > _EndDate.Date) {
			// Any day after the last day resets the league data and saves it at once.
			MyUtil.ResetMyLeagueData ();
			
			UserMgr.Singleton.SaveUserData ();
		}
	}

	void HideLoading ()
	{
		// Four rank slots are expected, matching the four ranks requested in GetLeagueRank.
		for (int i = 0; i < 4; i++) {
			_RankObj [i].transform.FindChild ("Loading").gameObject.SetActive (false);
		}
	}

	IEnumerator GetLeagueRank ()
	{
		string _Url = "https://game-server.example/IB/Get_PVP_Rank_01.php";
		WWWForm _wwwForm = new WWWForm();
		_wwwForm.AddField ("countryCode", MyUtil.GetCountryCode ());
		_wwwForm.AddField ("startIndex", 0);
		_wwwForm.AddField ("getRankCount", 4);
		WWW _www = new WWW(_Url, _wwwForm);
		yield return _www;

		if (_www.error == null) {
			
			// 데이터 정리
			string _Text = _www.text;
			_Text = _Text.Trim ();
			
			if (_Text.Equals (string.Empty)) {
				HideLoading ();
				yield break;
			}
			
			// Records in the response are separated by '@'. The second '$'-separated field of each
			// record is a zipped ServerPlayer in JSON. Players with zero rank point are dropped,
			// so fewer than four may be shown.
			string [] _TmpPlayerList = _Text.Split ('@');
			
			for (int i = 0; i < _TmpPlayerList.Length; i++) {
				string _InfoStr = _TmpPlayerList [i].Split ('$') [1];

				ServerPlayer _ServerPlayer = JsonReader.Deserialize <ServerPlayer> (Zipper.UnzipString(_InfoStr));

				if (_ServerPlayer.RankPoint != 0) {
					_LeagueRankList.Add (_ServerPlayer);
				}
			}
			
			if (_LeagueRankList.Count == 0) {
				HideLoading ();
				yield break;
			}

			// Entry i fills _RankObj[i], which relies on the list holding at most four players.
			for (int i = 0; i < _LeagueRankList.Count; i++) {
				ServerPlayer _ServerPlayer = _LeagueRankList [i];
				GameObject _Char = SimpleScript.MakeObjectWithParent ("Character/MyChar/" + _ServerPlayer.SkinCode, _RankObj [i]);
				
				// Randomly mirrors about half of the characters horizontally.
				if (SimpleScript.CheckProbability (50)) {
					_Char.transform.localScale = new Vector3 (-1, 1, 1);
				}

				Player _Player = _Char.GetComponent <Player> ();
				_Player.SetJustSprite ();
				_Char.transform.localEulerAngles = new Vector3 (-90, 0, 0);
				
				for (int k = 0; k < _ServerPlayer.EquipItemData.Count; k++) {
					_Player.SetCustomEquipment (_ServerPlayer.EquipItemData [k].ItemCode);
				}
				
				NGUITools.SetChildLayer (_Char.transform, 5);
				
				// 텍스트정보 넣기
				_RankObj [i].transform.FindChild ("Nick").GetComponent <UILabel> ().text = _ServerPlayer.Nick;
				_RankObj [i].transform.FindChild ("RankPoint").GetComponent <UILabel> ().text = _ServerPlayer.RankPoint.ToString ("n0");
				_Player._AtkStop = true;
				// 타이틀
				_RankObj [i].transform.FindChild ("Title").GetComponent <UILabel> ().text = MyUtil.GetLeagueTitle (_ServerPlayer.TitleCode);
				
				_RankObj [i].transform.FindChild ("Blank").gameObject.SetActive (false);
				
				// A short random pause between slots makes them appear one after another.
				yield return new WaitForSeconds (Random.Range (0.01f, 0.1f));
			}

			HideLoading ();
		}
	}

	IEnumerator SetMyServerPlayerData ()
	{
		// Players with no rank point are not uploaded, and the rank request then shows others
		// only.
		if (MyUtil.GetLeagueRankPoint () <= 0) {
			print ("랭킹 포인트가 너무 낮습니다.");
			yield break;
		}

		string _Url = "https://game-server.example/IB/Set_PVP_Rank_01.php";
		
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField ("uniqueID", (string)UserMgr.Singleton._UniqueId);
		_WwwForm.AddField ("rankPoint", MyUtil.GetLeagueRankPoint ().ToString ());
		_WwwForm.AddField ("nick", (string)UserMgr.Singleton._Nick);
		_WwwForm.AddField ("countryCode", MyUtil.GetCountryCode ());

		// The player's full snapshot is serialized to JSON and zipped before posting. The response
		// is not read.
		string _PlayerDataStr = JsonWriter.Serialize (MyUtil.GetCurrentMyServerPlayer ());
		_WwwForm.AddField ("playerData", Zipper.ZipString (_PlayerDataStr));
		
		WWW _www = new WWW(_Url, _WwwForm);
		yield return _www;
	}

	public void TouchBattleBtnLock ()
	{
		SimpleScript.MakeObjectWithParent ("UI/League/NoBattleUI", MyUtil.GetMainUI ());
	}

	IEnumerator ResetPvpPlayerList ()
	{

		// For levels 1 to 15, posts a list of ten copies of the current player named Bot_1 to
		// Bot_10. Each level is sent only after the previous request completes.
		int _Lev = 0;
		
		while (true) {
			if (_Lev >= 15) {
				break;
			}

			LeaguePlayerList _PlayerList = new LeaguePlayerList ();

			for (int i = 0; i < 10; i++) {
				ServerPlayer _MyServerPlayer = MyUtil.GetCurrentMyServerPlayer ();
				_MyServerPlayer.Nick = "Bot_" + (i + 1);
				_PlayerList.List.Add (_MyServerPlayer);
			}

			string _Url = "https://game-server.example/IB/Set_Pvp_Player_01.php";
			WWWForm _WwwForm = new WWWForm();
			_WwwForm.AddField ("playerData", Zipper.ZipString (JsonWriter.Serialize (_PlayerList)));
			_WwwForm.AddField ("countryCode", MyUtil.GetCountryCode ());
			_WwwForm.AddField ("level", (_Lev + 1).ToString ());
			
			WWW _www = new WWW(_Url, _WwwForm);
			yield return _www;

			_Lev++;
		}

		print ("Done");
	}
}
