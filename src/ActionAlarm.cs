/*
 * Polls a per-country text feed at random intervals and shows a popup describing another player's
 * recent action, such as a gacha pull, an enchant or a blacksmith level-up. Each fetched body is
 * parsed from JSON into MyActionAlarmData and passed to ShowActionAlarm. That method skips entries
 * already shown, skips the local player's own entries, and fills two labels from a localized
 * template chosen by the entry's type number. SetActionAlarm goes the other way: it tags the local
 * player's action with a random code and posts it to the same per-country file.
 */
using UnityEngine;
using System.Collections;

public class ActionAlarm : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other components, such as BlackSmithInfoUI on level-up, can call
    /// SetActionAlarm; the last instance to wake holds it.
    /// </summary>
    public static ActionAlarm Singleton;
    public GameObject _UI;
    public UILabel _NickLabel;
    public UILabel _InfoLabel;
    /// <summary>
    /// Cached from _UI in Awake; its alpha is used to tell whether the popup is still on screen.
    /// </summary>
    UIWidget _UIWidget;

    void Awake()
    {
        Singleton = this;
        _UIWidget = _UI.GetComponent<UIWidget>();
    }

    void Start()
    {
        StartCoroutine("Run");
    }

    IEnumerator Run()
    {
        // The file name carries the country code, so Run reads the same per-country file that
        // SetServer names in its form.
        string _Url = "https://alarm-host.example/IB/TXT/ActionAlarm_" + MyUtil.GetCountryCode() + ".txt";
        while (true) {

            // The integer overload of Random.Range excludes its upper bound, so each wait is 5 to
            // 59 whole seconds.
            yield return new WaitForSeconds(Random.Range(5, 60));

            WWW _www = new WWW(_Url);
            yield return _www;

            if (_www.error == null) {
                string _Json = _www.text;
                _Json = _Json.Trim();
                // An empty body ends the loop for good, and nothing in this class starts Run
                // again.
                if (_Json.Equals(string.Empty)) {
                    break;
                }
                MyActionAlarmData Data = JsonFx.Json.JsonReader.Deserialize<MyActionAlarmData>(_Json);
                ShowActionAlarm(Data);
            }
            else{
                // A request error also ends polling permanently.
                break;
            }
        }
    }

    void ShowActionAlarm(MyActionAlarmData Data)
    {
        // Returns while the popup is still active and not fully faded, so a new entry never
        // overwrites one being shown.
        if (_UI.activeSelf && _UIWidget.alpha != 0) {
            return;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, while SetActionAlarm only creates codes
        // from 1 to 999, so the first entry fetched is always shown; a matching code means this
        // entry was already displayed.
        int _LastCode = PlayerPrefs.GetInt("ActionAlarm");
        if (_LastCode == Data._Code) {
            return;
        }
        // The player's own actions come back from the shared feed and are not echoed to them.
        if (Data._Nick.Equals((string)UserMgr.Singleton._Nick)) {
            return;
        }

        // Turning the popup off and on again restarts anything that runs on enable.
        _UI.SetActive(false);
        _UI.SetActive(true);

        // Stored before display so that the next poll returning the same entry is ignored.
        PlayerPrefs.SetInt("ActionAlarm", Data._Code);

        _NickLabel.text = MyUtil.GetLocalizeTextWithKey("ActionAlarm_Nick_01", Data._Nick);

        // The template key is built from the type number, and its {0} and {1} placeholders are
        // filled per type below.
        string _InfoText = MyUtil.GetLocalizeTextWithKey("ActionAlarm_Type_" + Data._InfoType);

        ActionAlarmType _Type = (ActionAlarmType)Data._InfoType;
        switch (_Type) {
            case ActionAlarmType.Gacha: {
                _InfoText = _InfoText.Replace("{0}", MyUtil.GetItemName(Data._Value));
            } break;
            case ActionAlarmType.Enchant: {
                // _Value is "itemCode@text"; for "A@5", {0} becomes the item name of "A" and {1}
                // becomes "5".
                string[] _Arr = Data._Value.Split('@');
                _InfoText = _InfoText.Replace("{0}", MyUtil.GetItemName(_Arr[0]));
                _InfoText = _InfoText.Replace("{1}", _Arr[1]);
            } break;
            case ActionAlarmType.Dungeon: {
                _InfoText = _InfoText.Replace("{0}", Data._Value);
            } break;
            case ActionAlarmType.Revalue: {
                string[] _Arr = Data._Value.Split('@');
                _InfoText = _InfoText.Replace("{0}", MyUtil.GetItemName(_Arr[0]));
                _InfoText = _InfoText.Replace("{1}", _Arr[1]);
            } break;
            case ActionAlarmType.PotalClear: {
                // _Value is "theme@stage"; for "3@7", {0} is the localized "Theme_3" and {1} is
                // "Potal-7".
                string[] _Arr = Data._Value.Split('@');
                string _ThemeName = MyUtil.GetLocalizeTextWithKey("Theme_" + _Arr[0]);
                _InfoText = _InfoText.Replace("{0}", _ThemeName);
                _InfoText = _InfoText.Replace("{1}", "Potal-" + _Arr[1]);
            } break;
            case ActionAlarmType.Purchase_A: {
                _InfoText = _InfoText.Replace("{0}", Data._Value);
            } break;
            case ActionAlarmType.Purchase_B: {
                _InfoText = _InfoText.Replace("{0}", MyUtil.GetLocalizeTextWithKey(Data._Value));
            } break;
            case ActionAlarmType.League: {
                _InfoText = _InfoText.Replace("{0}", Data._Value);
            } break;
            case ActionAlarmType.MakeEquipment: {
                _InfoText = _InfoText.Replace("{0}", MyUtil.GetItemName(Data._Value));
            } break;
            case ActionAlarmType.BlackSmith: {
                _InfoText = _InfoText.Replace("{0}", Data._Value);
            } break;
        }

        _InfoLabel.text = _InfoText;

    }


    public void SetActionAlarm(ActionAlarmType MyType, string Value)
    {
        MyActionAlarmData Data = new MyActionAlarmData();
        // Integer Range gives 1 to 999; receivers compare this code with the one they stored to
        // detect a new entry.
        Data._Code = Random.Range(1, 1000);
        Data._Nick = (string)UserMgr.Singleton._Nick;
        Data._Value = Value;
        Data._InfoType = (int)MyType;
        // Fire-and-forget: SetServer ignores the response.
        StartCoroutine("SetServer", Data);
    }

    IEnumerator SetServer(MyActionAlarmData Data)
    {
        string _StrData = JsonFx.Json.JsonWriter.Serialize(Data);
        string _Url = "https://alarm-host.example/IB/set_text.php";
        WWWForm _WwwForm = new WWWForm();
        // "file" names the relative path that Run polls, and "data" carries the serialized entry.
        _WwwForm.AddField("file", "TXT/ActionAlarm_" + MyUtil.GetCountryCode() + ".txt");
        _WwwForm.AddField("data", _StrData);
        WWW _www = new WWW(_Url, _WwwForm);
        yield return _www;
    }
}
