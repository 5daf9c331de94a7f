/*
 * Shows a paged league leaderboard. On start it shows the player's own rank point, labels the
 * current page range and requests that page from the server. Plus and minus touches move a page
 * index from 0 to 9, clear the slot list and request the page again. The coroutine parses the
 * reply and builds one slot for each kept player. The loading object also acts as a busy flag that
 * blocks paging while a request is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

public class LeagueRankUI : MonoBehaviour
{
	public GameObject _List;
	public UILabel _RankListLabel;
	public GameObject _NoRank;
	public GameObject _LoadingObj;
	
	public ObscuredInt _Index = 0;
	public UILabel _RankPointLabel;

	public List<ServerPlayer> _LeagueRankList = new List<ServerPlayer> ();

	int _PageSlotCount = 10;

	void Start ()
	{
		_RankPointLabel.text = MyUtil.GetLeagueRankPoint ().ToString ("n0");
		ShowRankListLabel ();
		StartCoroutine ("GetLeagueRank");
	}

	public void TouchChangeIndex (GameObject sender)
	{
		if (_LoadingObj.activeSelf) {
			return;
		}

		if (sender.name.Equals ("Plus")) {
			_Index++;

			// From index 9 a plus touch gives 10, which is reset to 9 and returns without
			// reloading, so ten pages of ten cover ranks 1 to 100.
			if (_Index + 1 > 10) {
				_Index = 9;
				return;
			}
		} else {
			_Index--;
			if (_Index < 0) {
				_Index = 0;
				return;
			}
		}

		MyAudioMgr.instance.PlaySound ("Touch_01");
		NGUITools.DestroyChildren (_List.transform);
		ShowRankListLabel ();
		StartCoroutine ("GetLeagueRank");

	}

	void ShowRankListLabel ()
	{
		// For example, index 2 with 10 slots gives "21~30".
		_RankListLabel.text = (_Index * _PageSlotCount + 1) + "~" + (_Index * _PageSlotCount + _PageSlotCount);
	}

	IEnumerator GetLeagueRank ()
	{
		_LoadingObj.SetActive (true);
		_NoRank.SetActive (false);

		string _Url = "https://game-server.example/IB/Get_PVP_Rank_01.php";
		WWWForm _wwwForm = new WWWForm();
		_wwwForm.AddField ("countryCode", MyUtil.GetCountryCode ());
		_wwwForm.AddField ("startIndex", _Index * _PageSlotCount);
		_wwwForm.AddField ("getRankCount", _PageSlotCount);
		WWW _www = new WWW(_Url, _wwwForm);
		yield return _www;
		
		if (_www.error == null) {
			
			// 데이터 정리
			string _Text = _www.text;
			_Text = _Text.Trim ();
			if (_Text.Equals (string.Empty)) {
				_NoRank.SetActive (true);
				_LoadingObj.SetActive (false);
				yield break;
			}
			
			_LeagueRankList.Clear ();
			// Records are separated by '@'. Each record's compressed JSON is the part after its
			// first '$'.
			string [] _TmpPlayerList = _Text.Split ('@');
			
			for (int i = 0; i < _TmpPlayerList.Length; i++) {
				string _InfoStr = _TmpPlayerList [i].Split ('$') [1];
				ServerPlayer _ServerPlayer = JsonReader.Deserialize <ServerPlayer> (Zipper.UnzipString(_InfoStr));
				// Players with zero rank point are skipped, so a page can show fewer than ten
				// slots.
				if (_ServerPlayer.RankPoint != 0) {
					_LeagueRankList.Add (_ServerPlayer);
				}
			}
			
			ShowRankList ();
		} else {
			_LoadingObj.SetActive (false);
		}
	}

	void ShowRankList ()
	{
		if (_LeagueRankList.Count == 0) {
			_NoRank.SetActive (true);
			_LoadingObj.SetActive (false);
			return;
		}

		for (int i = 0; i < _LeagueRankList.Count; i++) {
			GameObject _Slot = SimpleScript.MakeObjectWithParent ("UI/League/LeagueRankSlot", _List);
			
			_Slot.transform.FindChild ("Nick").GetComponent <UILabel> ().text = _LeagueRankList [i].Nick;
			// For example, i = 3 on index 2 gives "24.".
			_Slot.transform.FindChild ("Rank").GetComponent <UILabel> ().text = (i + (_Index * _PageSlotCount) + 1) + ".";
			_Slot.transform.FindChild ("RankPoint").GetComponent <UILabel> ().text = _LeagueRankList [i].RankPoint.ToString ("n0");
			
			// The "You" marker is shown only on the slot whose unique id matches the local user.
			if (_LeagueRankList [i]._UniqueID == UserMgr.Singleton._UniqueId) {
				_Slot.transform.FindChild ("You").gameObject.SetActive (true);
			}
		}

		// The grid is laid out once all slots exist, and then the scroll view goes back to its
		// start.
		_List.GetComponent <UIGrid> ().Reposition ();
		_List.GetComponentInParent <UIScrollView> ().ResetPosition ();
		_LoadingObj.SetActive (false);
	}
}
