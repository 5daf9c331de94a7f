/*
 * Lobby chat panel that downloads a per-country chat list as JSON and shows it newest first.
 * Opening the panel reloads the list only when no cooldown count is running. The write button
 * hands this panel to ChatWriteUI, which posts a message and then asks this panel to reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyChatList {
	public List<MyChatData> _List = new List<MyChatData>();
}
public class MyChatData {	//메세지 쓰이는 구조 json도 이걸로
	public string _Nick;
	public string _Text;
}
public class ChatUI : MonoBehaviour {
	
	public GameObject 	_OpenUI;
	
	public GameObject 	_CloseUI;
	
	public GameObject 	_Grid;
	
	public GameObject 	_Loading;
	
	public UILabel		_NickLabel;
	
	public string 		_LastNick;
	
	int 				_Count;
		
	void Start () {
		ResetUI();
	}
	
	IEnumerator SetCount() {	
		// The counter is already 9 when the coroutine reaches its first wait and drops once per
		// second, so TouchOpenUI skips reloads for about nine seconds.
		_Count = 10;
		while (true) {
			_Count--;
			if (_Count <= 0) {
				break;	
			}
			yield return new WaitForSeconds(1);
		}
		_Count = 0;
	}
	
	void ResetUI() {
		_OpenUI.SetActive(false);
		_CloseUI.SetActive(true);
	}
	
	void ShowNick() {
		_NickLabel.text = UserMgr.Singleton._Nick + ":";
	}
	
	public void TouchOpenUI() {
		ShowNick();
		_OpenUI.SetActive(true);
		_CloseUI.SetActive(false);
		if (_Count == 0) {
			StartCoroutine("ShowList");
			StartCoroutine("SetCount");
		}
	}
	
	public void TouchCloseUI() {
		_OpenUI.SetActive(false);
		_CloseUI.SetActive(true);
	}
	
	public void OpenWriteUI() {
		GameObject NewUI = SimpleScript.MakeObjectWithParent("UI/Lobby/ChatWriteUI", MyUtil.GetMainUI());
		NewUI.GetComponent<ChatWriteUI>()._ChatUI = this;
	}
	
	IEnumerator ShowList() {
		_Loading.SetActive(true);
		// Old slots are removed before the download, so on a failed request the grid stays empty.
		NGUITools.DestroyChildren(_Grid.transform);
		string _Url = "https://chat.example/IB/TXT/ChatList_" + MyUtil.GetCountryCode() + ".txt";
		WWW _www = new WWW(_Url);
		yield return _www;
		if (_www.error == null) {
			MyChatList ListData = JsonFx.Json.JsonReader.Deserialize<MyChatList>(_www.text);
			if (ListData == null) {
				_Loading.SetActive(false);
				yield break;	
			}
			if (ListData._List.Count == 0) {
				_Loading.SetActive(false);
				yield break;	
			}
			// Reversing puts the newest message first, so _LastNick is the nickname of the latest
			// poster.
			ListData._List.Reverse();
			_LastNick = ListData._List[0]._Nick;
			for (int i=0; i<ListData._List.Count; i++) {
				GameObject ChatSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/ChatSlot", _Grid);
				ChatSlot.transform.FindChild("Nick").GetComponent<UILabel>().text = ListData._List[i]._Nick + " :";
				ChatSlot.transform.FindChild("Text").GetComponent<UILabel>().text = ListData._List[i]._Text;
			}
			_Grid.GetComponent<UIGrid>().Reposition();
		}
		_Loading.SetActive(false);
	}
}
