/*
 * Runs the title screen: a timed logo and title sequence, then either a login choice or a lobby
 * button, depending on the saved login type. Guest login saves its type at once, while the Google
 * Play path waits for the connection callback before saving. Entering the lobby first fetches a
 * notice, then compares the app version with a server value and either shows the update prompt or
 * loads the lobby scene while showing progress.
 */
using UnityEngine;
using System.Collections;
using System;

public class TitleMgr : MonoBehaviour {

    public GameObject _Logo;
    public GameObject _Title;
    public GameObject _GotoLobbyBtn;
    public GameObject _Wait;
    public UIProgressBar _Progress;
    public GameObject _SelectLogin;
    public GameObject _CheckVerUI;

    IEnumerator Start()
    {
        _Logo.SetActive(false);
        _Title.SetActive(false);
        _GotoLobbyBtn.SetActive(false);
        // Waits 0.5 s, shows the logo for 3 s, then shows the title for 5 s before any button
        // appears.
        yield return new WaitForSeconds(0.5f);
        _Logo.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        _Title.SetActive(true);
        _Logo.SetActive(false);
        yield return new WaitForSeconds(5.0f);

        ShowTitleBtn();
    }

    void ShowTitleBtn()
    {
        string LoginType = PlayerPrefs.GetString("LoginType");

        // An empty value means no login has been saved yet, so the player must pick one.
        if (LoginType.Equals(string.Empty))
        {
            _SelectLogin.SetActive(true);
        }
        else
        {
            _GotoLobbyBtn.SetActive(true);
        }
    }

    public void GotoLobby()
    {
        StartCoroutine("LoadScene");
    }

    public void GuestLogin()
    {
        PlayerPrefs.SetString("LoginType", "Guest");
        GotoLobby();
    }

    public void GooglePlayLogin()
    {
        _Wait.SetActive(true);
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayConnection.Instance.Connect();
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        // Unsubscribed first so that repeated login attempts do not stack handlers on the event.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

        if(result.IsSuccess)
        {
            PlayerPrefs.SetString("LoginType", "GooglePlay");
            GotoLobby();
        }
        else
        {
            AndroidMessage.Create("Login Error", "Error!");
            _Wait.SetActive(false);
        }
    }

    public void GotoStore()
    {
        Application.OpenURL("market://details?id=com.dorvovik.ib");
    }

    IEnumerator LoadScene()
    {
        _GotoLobbyBtn.SetActive(false);
        yield return StartCoroutine("GetNotice");
        float _CurrentVer = float.Parse(Application.version);
        _Wait.SetActive(true);
        string _Url = "https://ib-server.example/IB/Check_Ver.txt";
        WWW _Www = new WWW(_Url);
        yield return _Www;
        // If the version request fails, the check is skipped and the lobby loads anyway.
        if (_Www.error == null)
        {
            float _ServerCheckVer = float.Parse(_Www.text.Trim());

            // For example, a server value of 1.3 against app version 1.2 shows the update UI and
            // stops here.
            if (_ServerCheckVer > _CurrentVer)
            {
                _CheckVerUI.SetActive(true);
                yield break;
            }
        }

        AsyncOperation async = Application.LoadLevelAsync("LobbyScene");

        while (!async.isDone)
        {
            _Progress.value = async.progress;
            // The bar is updated once per frame until the load finishes.
            yield return true;
        }

        _Progress.value = 1.0f;
    }

    IEnumerator GetNotice()
    {
        string _Url = "https://ib-server.example/IB/Get_Notice_01.php";
        WWWForm _wwwForm = new WWWForm();
        _wwwForm.AddField("countryCode", MyUtil.GetFirstCountCode().ToString());
        WWW _Www = new WWW(_Url, _wwwForm);
        yield return _Www;
        if (_Www.error == null)
        {
            string _WWWText = _Www.text.Trim();

            // The response is "text$date"; a reply without '$' or with an unparsable date is
            // ignored here.
            string[] _Parts = _WWWText.Split('$');
            DateTime _date;
            if (_Parts.Length < 2 || !DateTime.TryParse(_Parts[1], out _date))
            {
                yield break;
            }

            string _Text = _WWWText.Split('$')[0];

            // Only a changed notice text raises the NewNotice flag; a new date alone does not.
            if (!_Text.Equals(PlayerPrefs.GetString("Notice_Text")))
            {
                PlayerPrefs.SetInt("NewNotice", 1);
            }

            PlayerPrefs.SetString("Notice_Date", _date.ToShortDateString());
            PlayerPrefs.SetString("Notice_Text", _Text);
        }
    }
}
