/*
 * Composes one chat line. After length and content checks, it downloads the current list, appends
 * the user's nickname and text, keeps the latest four entries and uploads the result, then asks
 * the linked ChatUI to reload. A list that reads as null or empty is replaced by a new list
 * holding only this message.
 */
using UnityEngine;
using System.Collections;

public class ChatWriteUI : MonoBehaviour {
	
	public UILabel 	_NickLabel;
	
	public ChatUI 	_ChatUI;
	
	public UILabel 	_Text;
	
	public GameObject _Loading;
	
	void Start () {
		_NickLabel.text = UserMgr.Singleton._Nick;
	}
	
	public void DestroyUI() {
		Destroy(gameObject);
	}
	
	public void TouchDone() {
		if (_Text.text.Length <= 0) {
			return;	
		}
		// Text must be 1 to 19 characters long; 20 or more shows an alert.
		if (_Text.text.Length >= 20) {	
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_14");
			return;
		}
		if (SimpleScript.CheckWebVertionString(_Text.text) == false) {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_15");
			return;	
		}
		StartCoroutine("GetList");
	}
	
	IEnumerator GetList() {
		_Loading.SetActive(true);
		string _Url = "https://chat.example/IB/TXT/ChatList_" + MyUtil.GetCountryCode() + ".txt";
		WWW _www = new WWW(_Url);
		yield return _www;
		if (_www.error == null) {
			MyChatList _ListData = JsonFx.Json.JsonReader.Deserialize<MyChatList>(_www.text);
			if (_ListData == null) {
				// The reload request goes out right away, while newChatList's upload is still
				// running; newChatList closes this UI when its upload returns.
				StartCoroutine("newChatList");
				_Loading.SetActive(false);
				_ChatUI.SendMessage("ShowList");
				yield break;
			}
			if (_ListData._List.Count == 0) {
				StartCoroutine("newChatList");
				_Loading.SetActive(false);
				_ChatUI.SendMessage("ShowList");
				yield break;
			}
			MyChatData _MyChatData = new MyChatData();
			_MyChatData._Nick = UserMgr.Singleton._Nick;
			_MyChatData._Text = _Text.text;
			_ListData._List.Add(_MyChatData);
			if (_ListData._List.Count > 4) {
				// Keeps the four newest entries in their original order: [a,b,c,d,e] reversed is
				// [e,d,c,b,a], trimmed to [e,d,c,b], and reversed back to [b,c,d,e].
				_ListData._List.Reverse();
				_ListData._List = _ListData._List.GetRange(0, 4);
				_ListData._List.Reverse();
			}
			_Url = "https://chat.example/IB/set_text.php";
			WWWForm _WwwForm = new WWWForm();
			_WwwForm.AddField("file", "TXT/ChatList_" + MyUtil.GetCountryCode() + ".txt");
			_WwwForm.AddField("data", JsonFx.Json.JsonWriter.Serialize(_ListData));
			_www = new WWW(_Url, _WwwForm);
			yield return _www;
			_Loading.SetActive(false);
			_ChatUI.SendMessage("ShowList");
			DestroyUI();
		} else {
			// A failed download only hides the spinner; the window stays open with the typed text.
			_Loading.SetActive(false);
		}
	}
	
	IEnumerator newChatList() {
		MyChatData _MyChatData = new MyChatData();
		_MyChatData._Nick = UserMgr.Singleton._Nick;
		_MyChatData._Text = _Text.text;
		MyChatList _List = new MyChatList();
		_List._List.Add(_MyChatData);
		string _data = JsonFx.Json.JsonWriter.Serialize(_List);
		string _Url = "https://chat.example/IB/set_text.php";
		WWWForm _wwwForm = new WWWForm();
		_wwwForm.AddField("file", "TXT/ChatList_" + MyUtil.GetCountryCode() + ".txt");
		_wwwForm.AddField("data", _data);
		WWW _www = new WWW(_Url, _wwwForm);
		print("asdfasdf");
		yield return _www;
		DestroyUI();
	}
}
