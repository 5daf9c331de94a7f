/*
 * Runs the nickname setup screen, which also offers two ways to restore saved data. StartCheck
 * filters and validates the typed nick and opens a confirm panel. FinalDone then runs CheckNick,
 * which checks the nick with the server and registers the player before storing the nick in
 * UserMgr. A hidden backup-code panel, opened after ten touches, downloads zipped user data by
 * code. The CloudLoad button reads the "IB_Save" Google Play snapshot and deletes it once loaded.
 * Both restore paths replace UserMgr data, set _CloudSave to false and save.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;
using SA.Common.Pattern;
using System;
using System.Collections;
using UnityEngine;

public class SetNickUI : MonoBehaviour
{
	public UILabel _NickLabel;
	private string _Nick = string.Empty;
	public GameObject _CheckUI;
	public GameObject _Loading;
	public GameObject _BackupUI;
	/// <summary>
	/// Counts touches on the hidden trigger and is reset when the backup panel is hidden.
	/// </summary>
	private int _TouchCount;
	public GameObject _CodeObj;

	private void Start()
	{
		this.ShowCloudLoadUI();
	}

	public void HideGetBackupUI()
	{
		this._BackupUI.SetActive(false);
		this._TouchCount = 0;
	}

	public void ShowBackupUI()
	{
		this._TouchCount++;
		if (this._TouchCount >= 10)
		{
			this._BackupUI.SetActive(true);
		}
	}

	public void TouchCheckCode()
	{
		int childCount = this._CodeObj.transform.GetChildCount();
		string backupCode = string.Empty;
		// Builds the code from each child's Value label in child order; for example, children "AB"
		// and "12" give "AB12".
		for (int i = 0; i < childCount; i++)
		{
			backupCode += this._CodeObj.transform.GetChild(i).FindChild("Value").GetComponent<UILabel>().text;
		}
		base.StartCoroutine("StartCheckCode", backupCode);
	}

	private IEnumerator StartCheckCode(string BackupCode)
	{
		this._Loading.SetActive(true);
		string url = "https://game-server.example/IB/Get_Backup_01.php";
		WWWForm _CheckCode_WwwForm = new WWWForm();
		string value = UserMgr.Singleton.GetUserDataString();
		_CheckCode_WwwForm.AddField("code", BackupCode);
		WWW _CheckCode = new WWW(url, _CheckCode_WwwForm);
		yield return _CheckCode;
		// On a network error only the loading indicator is hidden, and no alert is shown.
		if (_CheckCode.error == null)
		{
			string reply = _CheckCode.text;
			reply = reply.Trim();
			if (reply.Equals("none"))
			{
				MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoCode_01");
			}
			else
			{
				// Any reply other than "none" is treated as zipped user data.
				reply = Zipper.UnzipString(reply);
				UserMgr.Singleton.SetUserDataFromString(reply);
				UserMgr.Singleton._CloudSave = false;
				UserMgr.Singleton.SaveUserData();
				SimpleScript.MakeObjectWithParent("UI/Lobby/GameLoadDoneUI", MyUtil.GetMainUI());
			}
		}
		this._Loading.SetActive(false);
		yield break;
	}

	public void StartCheck()
	{
		this._Nick = this._NickLabel.text;
		string filteredNick = string.Empty;
		char[] nickChars = this._Nick.ToCharArray();
		// Keeps only ASCII letters, digits and characters from '가' through U+D7AF, dropping
		// spaces, punctuation and newlines; for example, "Ab c!1" becomes "Abc1".
		for (int i = 0; i < nickChars.Length; i++)
		{
			char c = nickChars[i];
			if (c >= 'a' && c <= 'z')
			{
				filteredNick += c;
			}
			else if (c >= 'A' && c <= 'Z')
			{
				filteredNick += c;
			}
			else if (c >= '0' && c <= '9')
			{
				filteredNick += c;
			}
			else if (c >= '가' && c <= '\uD7AF')
			{
				filteredNick += c;
			}
		}
		this._Nick = filteredNick;
		this._Nick = this._Nick.Replace(" ", string.Empty);
		if (SimpleScript.FindString(this._Nick, "Admin"))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
		}
		else if (SimpleScript.FindString(this._Nick, "admin"))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
		}
		else if (SimpleScript.FindString(this._Nick, "ADMIN"))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
		}
		else if (SimpleScript.FindString(this._Nick, "운영자"))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
		}
		else if (SimpleScript.FindString(this._Nick, "\n"))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
		}
		else if (this._Nick.Length <= 0)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
		}
		else if (this._Nick.Length >= 10)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_14");
		}
		else if (!SimpleScript.CheckWebVertionString(this._Nick))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_15");
		}
		else
		{
			this._CheckUI.SetActive(true);
			// The confirm panel shows the filtered nick, which is also the value CheckNick sends.
			this._CheckUI.transform.FindChild("UI/Nick").GetComponent<UILabel>().text = filteredNick;
		}
	}

	private void ShowCloudLoadUI()
	{
		string loginType = PlayerPrefs.GetString("LoginType");
		if (!loginType.Equals("GooglePlay"))
		{
			base.transform.FindChild("CloudLoad").gameObject.SetActive(false);
		}
		else
		{
			base.transform.FindChild("CloudLoad").gameObject.SetActive(true);
		}
	}

	public void TouchCancel()
	{
		this._CheckUI.SetActive(false);
	}

	public void FinalDone()
	{
		base.StartCoroutine("CheckNick");
	}

	private IEnumerator CheckNick()
	{
		this._Loading.SetActive(true);
		if (this._Nick.Equals("TouchHere"))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoNick_01");
			this._Loading.SetActive(false);
			yield break;
		}
		string _Url = string.Empty;
		_Url = "https://game-server.example/IB/Check_Nick_01.php";
		WWWForm _wwwForm_A = new WWWForm();
		_wwwForm_A.AddField("countryCode", MyUtil.GetCountryCode());
		_wwwForm_A.AddField("nick", this._Nick);
		WWW _www_A = new WWW(_Url, _wwwForm_A);
		yield return _www_A;
		if (_www_A.error == null)
		{
			string reply = _www_A.text;
			reply = reply.Trim();
			// Any non-empty reply from the check request rejects the nick; only an empty body lets
			// registration continue.
			if (!reply.Equals(string.Empty))
			{
				this._Loading.SetActive(false);
				MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Nick_01");
				yield break;
			}
		}
		else
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Nick_02");
			this._Loading.SetActive(false);
			yield break;
		}
		_Url = "https://game-server.example/IB/Set_LobbyPlayer_01.php";
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField("countryCode", MyUtil.GetCountryCode());
		_WwwForm.AddField("nick", this._Nick);
		_WwwForm.AddField("uniqueID", UserMgr.Singleton._UniqueId);
		// The current server player record is sent with its Nick replaced, as JSON compressed by
		// Zipper.ZipString.
		ServerPlayer _SP = MyUtil.GetCurrentMyServerPlayer();
		_SP.Nick = this._Nick;
		string data = JsonWriter.Serialize(_SP);
		_WwwForm.AddField("playerData", Zipper.ZipString(data));
		WWW _www_B = new WWW(_Url, _WwwForm);
		yield return _www_B;
		if (_www_B.error == null)
		{
			// The nick is stored locally only after the server accepts the registration, and the
			// loading overlay goes away with this object.
			UserMgr.Singleton._Nick = this._Nick;
			UserMgr.Singleton.SaveUserData();
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Nick_02");
			this._Loading.SetActive(false);
		}
		yield break;
	}

	public void TouchCloudLoad()
	{
		// Cloud load needs an active Google Play connection; otherwise an auto-hiding alert is
		// shown.
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "Login_Err_01");
		}
		else
		{
			GameObject alertObj = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI", MyUtil.GetMainUI());
			string title = MyUtil.GetLocalizeTextWithKey("System Massage");
			string message = MyUtil.GetLocalizeTextWithKey("Cloud_02");
			alertObj.GetComponent<SystemAlertUI>().SetSystemAlert(title, message);
			SystemAlertUI.DoneMethod += new SystemAlertUI.SystemAlertEventHandler(this.StartCloudLoad);
		}
	}

	private void StartCloudLoad()
	{
		this._Loading.SetActive(true);
		// The handler is attached before the load request is made, so the result event has a
		// listener when it fires.
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += new Action<GP_SpanshotLoadResult>(this.ActionGameLoadResult);
		Singleton<GooglePlaySavedGamesManager>.Instance.LoadSpanshotByName("IB_Save");
	}

	private void ActionGameLoadResult(GP_SpanshotLoadResult result)
	{
		// Detaching first makes one load request trigger this handler once. A new delegate for the
		// same method and target removes the earlier subscription.
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= new Action<GP_SpanshotLoadResult>(this.ActionGameLoadResult);
		if (result.isSuccess)
		{
			string stringData = result.Snapshot.stringData;
			if (stringData.Equals(string.Empty))
			{
				this._Loading.SetActive(false);
				AndroidMessage.Create("Cloud Load Fail", "Error!");
			}
			else
			{
				UserMgr.Singleton.SetUserDataFromString(stringData);
				UserMgr.Singleton._CloudSave = false;
				UserMgr.Singleton.SaveUserData();
				GooglePlaySavedGamesManager.ActionGameSaveRemoved += new Action<GP_DeleteSnapshotResult>(this.ActionGameRemoveResult);
				// The snapshot is deleted only after its data has been applied and saved locally.
				Singleton<GooglePlaySavedGamesManager>.Instance.DeleteSpanshotByName("IB_Save");
			}
		}
		else
		{
			this._Loading.SetActive(false);
			AndroidMessage.Create("Cloud Load Fail", "Error!");
		}
	}

	private void ActionGameRemoveResult(GP_DeleteSnapshotResult result)
	{
		GooglePlaySavedGamesManager.ActionGameSaveRemoved -= new Action<GP_DeleteSnapshotResult>(this.ActionGameRemoveResult);
		if (result.isSuccess)
		{
			AndroidMessage.Create("Cloud Load Complete", "Success!");
		}
		// GameLoadDoneUI is shown whether or not the delete succeeded, because the data is already
		// loaded.
		SimpleScript.MakeObjectWithParent("UI/Lobby/GameLoadDoneUI", MyUtil.GetMainUI());
		this._Loading.SetActive(false);
	}
}
