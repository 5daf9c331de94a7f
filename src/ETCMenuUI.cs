/*
 * Runs the lobby's extra menu: sound and post-effect toggles, the Google Play login, cloud save
 * and load, and a server backup. The toggles store 1 in PlayerPrefs for off and 0 for on; a
 * missing key reads as 0, so each starts on. Cloud work runs as callback chains, each adding its
 * handler just before the call and removing it when the result arrives. A save stores a snapshot
 * named IB_Save, then locks the game and posts a backup under a fresh random code. A load applies
 * the snapshot to UserMgr and then deletes it.
 */
using UnityEngine;
using System;
using System.Collections;


public class ETCMenuUI : MonoBehaviour {

	public GameObject _BGMIcon;
	public GameObject _SFXIcon;
	public GameObject _PostEffectIcon;

	public UISprite _SaveLoadBtn;
	public GameObject _CloudSaveLoadingUI;
	public GameObject _SaveLoadUI;
	public GameObject _GooglePlayBtn;

	public UILabel _GameVerLabel;


	void Start () {
		_GameVerLabel.text = "Ver "+Application.version;
		ShowBGMIcon();
		ShowSFXIcon();
		ShowPostEffectIcon();

		CheckGoogleLogin();
	}

	void CheckGoogleLogin(){
	
		// A connected player gets a dimmed, disabled login button; otherwise save/load is dimmed
		// and disabled instead.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED){
			_GooglePlayBtn.GetComponent<UIButton>().enabled = false;
			_GooglePlayBtn.GetComponent<UISprite>().alpha = 0.3f;
		}
		else{
			_SaveLoadBtn.GetComponent<UIButton>().enabled = false;
			_SaveLoadBtn.GetComponent<UISprite>().alpha = 0.3f;
		}
	}


	public void ShowNoticeUI(){

		SimpleScript.MakeObjectWithParent("UI/Lobby/NoticeUI" ,MyUtil.GetMainUI());
		Destroy(gameObject);
	}

	public void ShowCouponUI(){

		SimpleScript.MakeObjectWithParent("UI/Lobby/CouponUI" ,MyUtil.GetMainUI());
		Destroy(gameObject);
	}

	public void ShowSaveLoadUI(){

		// Save and load need a live Google Play connection.
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide , "Login_Err_01");
			return;
		}
		_SaveLoadUI.SetActive(true);
	}

	public void SetBGM(){
		
		int _BGM = PlayerPrefs.GetInt("BGM");
		
		// 0 means music is on, so this tap stops it and stores 1.
		if(_BGM == 0){
			
			PlayerPrefs.SetInt("BGM",1);
			MyAudioMgr.instance.SetMusicStop();
		}
		else{
			
			PlayerPrefs.SetInt("BGM",0);
			// Turning music back on starts the lobby track.
			MyAudioMgr.instance.PlayMusic("Town_01");
		}
		
		MyAudioMgr.instance.PlaySound("Touch_01");
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01" , MyUtil.GetMainUI());
		ShowBGMIcon();
	}

	public void ShowCloudSaveList(){
		SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.ShowSavedGamesUI("See My Saves", 5,true, true);
	}

	public void TouchCloudSave(){

		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide , "Login_Err_01");
			return;
		}

		GameObject _SystemAlert = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI" , MyUtil.GetMainUI());
		string _Title = MyUtil.GetLocalizeTextWithKey("System Massage");
		string _Msg = MyUtil.GetLocalizeTextWithKey("Cloud_01");
		_SystemAlert.GetComponent<SystemAlertUI>().SetSystemAlert(_Title , _Msg);
		// StartCloudSave runs when SystemAlertUI invokes DoneMethod.
		SystemAlertUI.DoneMethod += StartCloudSave;
	}

	void StartCloudSave(){

		_CloudSaveLoadingUI.SetActive(true);
		StartCoroutine("MakeScreenshotAndSaveGameData");
	}

	public void TouchKakaoTalk(){
		// Opens an external community chat page through the system URL handler.
		Application.OpenURL("https://openchat.example/o/community");
	}

	public void GooglePlayLogin()	{
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayConnection.Instance.Connect();
	}
	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		// Unsubscribes first so each login attempt reports only once.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		if(result.IsSuccess) {
			// Only a successful login records the login type.
			PlayerPrefs.SetString("LoginType" , "GooglePlay");
		} else {
			AndroidMessage.Create("Login Error", "Error!");
		}
	}

	public void TouchCloudLoad(){

		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide , "Login_Err_01");
			return;
		}

		GameObject _SystemAlert = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI" , MyUtil.GetMainUI());
		string _Title = MyUtil.GetLocalizeTextWithKey("System Massage");
		string _Msg = MyUtil.GetLocalizeTextWithKey("Cloud_02");
		_SystemAlert.GetComponent<SystemAlertUI>().SetSystemAlert(_Title , _Msg);
		// StartCloudLoad runs when SystemAlertUI invokes DoneMethod.
		SystemAlertUI.DoneMethod += StartCloudLoad;
	}

	void StartCloudLoad(){
		_CloudSaveLoadingUI.SetActive(true);
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameLoadResult;
		SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.LoadSpanshotByName("IB_Save");
	}

	void ActionGameLoadResult(GP_SpanshotLoadResult result) {

		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameLoadResult;
		if(result.isSuccess){

			string _UserData = result.Snapshot.stringData;

			// An empty snapshot is reported as a load error and leaves local data untouched.
			if(_UserData.Equals(string.Empty)){
				_CloudSaveLoadingUI.SetActive(false);
				MyUtil.ShowAlertWithLocalizeKey(AlertType.Red , "Err_Load_01");
			}
			else{
				UserMgr.Singleton.SetUserDataFromString(_UserData);
				// Clears the cloud-save flag that a successful save sets.
				UserMgr.Singleton._CloudSave = false;
				UserMgr.Singleton.SaveUserData();

				GooglePlaySavedGamesManager.ActionGameSaveRemoved += ActionGameRemoveResult;
				// The snapshot is deleted only after its data has been applied and saved locally.
				SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.DeleteSpanshotByName("IB_Save");
			}
		}
		else{
			_CloudSaveLoadingUI.SetActive(false);
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red , "Err_Load_01");
		}
	}
	
	void ActionGameRemoveResult(GP_DeleteSnapshotResult result) {
		GooglePlaySavedGamesManager.ActionGameSaveRemoved -= ActionGameRemoveResult;
		if(result.isSuccess) {
			AndroidMessage.Create("Cloud Load Complete", "Success!");
		}
		// The done screen opens whether or not the delete succeeded.
		SimpleScript.MakeObjectWithParent("UI/Lobby/GameLoadDoneUI" , MyUtil.GetMainUI());
		_CloudSaveLoadingUI.SetActive(false);
	}
	

	IEnumerator MakeScreenshotAndSaveGameData() {
		// ReadPixels needs the finished frame, so capture waits for end of frame.
		yield return new WaitForEndOfFrame ();
		
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D Screenshot = new Texture2D (width, height , TextureFormat.RGB24, false);
		// Copies the whole screen into the snapshot's cover image.
		Screenshot.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		Screenshot.Apply ();
		
		string currentSaveName = "IB_Save";
		string description = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		
		string UserData = UserMgr.Singleton.GetUserDataString();
		
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.CreateNewSnapshot(currentSaveName,description, Screenshot, UserData, 10);

		Destroy (Screenshot);
	}
	
	void ActionGameSaveResult(GP_SpanshotLoadResult result) {
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		if(result.isSuccess) {
		
			// A successful save sets the cloud-save flag, stores it locally and locks the game
			// before the server backup starts.
			UserMgr.Singleton._CloudSave = true;
			UserMgr.Singleton.SaveUserData();
			LobbyMainUI.Singleton.ShowGameLock();

			AndroidMessage.Create("Cloud Save Complete", "Success!");
			StartCoroutine("StartBackup");
		} else {

			AndroidMessage.Create("Cloud Save Fail", "Error!");
		}
		// Hidden in both cases; StartBackup shows it again for the backup.
		_CloudSaveLoadingUI.SetActive(false);
	}

	public void SetPostEffect(){
		
		int _PostEffect = PlayerPrefs.GetInt("PostEffect");
		
		// Same 0-on, 1-off toggle as SetBGM, without an audio change.
		if(_PostEffect == 0){
			PlayerPrefs.SetInt("PostEffect",1);
		}
		else{
			PlayerPrefs.SetInt("PostEffect",0);
		}
		
		MyAudioMgr.instance.PlaySound("Touch_01");
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01" , MyUtil.GetMainUI());
		ShowPostEffectIcon();
	}
	public void SetSFX(){
		
		int _SFX = PlayerPrefs.GetInt("SFX");
		
		if(_SFX == 0){
			PlayerPrefs.SetInt("SFX",1);
		}
		else{
			PlayerPrefs.SetInt("SFX",0);
		}
		
		MyAudioMgr.instance.PlaySound("Touch_01");
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01" , MyUtil.GetMainUI());
		ShowSFXIcon();
	}

	void ShowPostEffectIcon(){

		// Each icon hides all children, then shows "Off" only for a stored 1 and "On" for anything
		// else.
		SimpleScript.AllHideChildren(_PostEffectIcon.transform);

		int _PostEffect = PlayerPrefs.GetInt("PostEffect");

		if(_PostEffect == 1){
			// OFF
			_PostEffectIcon.transform.FindChild("Off").gameObject.SetActive(true);
		}
		else{
			// ON
			_PostEffectIcon.transform.FindChild("On").gameObject.SetActive(true);
		}
	}
	void ShowBGMIcon(){
	
		SimpleScript.AllHideChildren(_BGMIcon.transform);

		int _BGM = PlayerPrefs.GetInt("BGM");

		if(_BGM == 1){
			// OFF
			_BGMIcon.transform.FindChild("Off").gameObject.SetActive(true);
		}
		else{
			// ON
			_BGMIcon.transform.FindChild("On").gameObject.SetActive(true);
		}
	}
	void ShowSFXIcon(){

		SimpleScript.AllHideChildren(_SFXIcon.transform);

		int _SFX = PlayerPrefs.GetInt("SFX");

		if(_SFX == 1){
			// OFF
			_SFXIcon.transform.FindChild("Off").gameObject.SetActive(true);
		}
		else{
			// ON
			_SFXIcon.transform.FindChild("On").gameObject.SetActive(true);
		}
	}

	IEnumerator StartBackup(){

		_CloudSaveLoadingUI.SetActive(true);

		string _Code = string.Empty;
		// Retries random 12-character codes until the server replies "none" for one, meaning it is
		// unused; a network or server error ends the backup.
		while(true){
			
			_Code = SimpleScript.GetRandomCode(12);
			
			string _CheckCode_Url = "https://backup.example/IB/Get_Backup_01.php";
			WWWForm _CheckCode_WwwForm = new WWWForm();
			string _CheckCode_UserData = UserMgr.Singleton.GetUserDataString();
			_CheckCode_WwwForm.AddField("code" , _Code);
			WWW _CheckCode = new WWW(_CheckCode_Url , _CheckCode_WwwForm);

			yield return _CheckCode;
			
			if(_CheckCode.error == null){
				string _Msg = _CheckCode.text.Trim();
				if(_Msg.Equals("none")){
					break;
				}
			}
			else{
				_CloudSaveLoadingUI.SetActive(false);
				yield break;
			}
		}
		
		// Sends the zipped save with the nickname, unique ID and the unused code.
		string _Url = "https://backup.example/IB/Set_Backup_01.php";
		WWWForm _WwwForm = new WWWForm();
		string _UserData = UserMgr.Singleton.GetUserDataString();
		_WwwForm.AddField("userData" , Zipper.ZipString(_UserData));
		_WwwForm.AddField("nick" , UserMgr.Singleton._Nick);
		_WwwForm.AddField("uniqueID" , UserMgr.Singleton._UniqueId);
		_WwwForm.AddField("code" , _Code);
		WWW _www = new WWW(_Url , _WwwForm);
		
		yield return _www;
		// The loading panel closes after any reply; the response is not checked.
		_CloudSaveLoadingUI.SetActive(false);
	}

	public void TouchMail(){
		SimpleScript.SendEmail();
	}
}
