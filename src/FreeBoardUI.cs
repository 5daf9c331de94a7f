/*
 * Runs a shared message board. Text is fetched per country, unzipped and deserialized into
 * _ListData, then shown newest first. Writing fetches the list again and appends the player's
 * entry with the next number. It then trims the list to _SlotCount, zips and posts the whole list
 * back, and redraws. _FetchOk tells the writer whether the latest fetch succeeded. A static
 * countdown disables the reload button for ten seconds after each reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class MyFreeBoardData
{
    /// <summary>
    /// Serialized to and from JSON, with entries kept oldest first.
    /// </summary>
    public List<MyFreeBoardSlot> List = new List<MyFreeBoardSlot>();
}

public class MyFreeBoardSlot
{
    public string Nick;
    /// <summary>
    /// Stored as text but parsed as an int by GetLastSlotNum.
    /// </summary>
    public string Num;
    public string Text;
}



public class FreeBoardUI : MonoBehaviour
{
    /// <summary>
    /// Static, so the remaining cooldown carries over to any later instance of the board.
    /// </summary>
    public static int _Count = 0;
    public GameObject _List;
    public UILabel _TextLabel;
    public GameObject _LoadingA;
    public GameObject _LoadingB;

    public GameObject _ReloadBtn;
    public UILabel _ReloadCountLabel;

    /// <summary>
    /// Maximum number of entries kept after a write.
    /// </summary>
    public int _SlotCount;
    public UILabel _NickLabel;

    MyFreeBoardData _ListData = new MyFreeBoardData();
    bool _FetchOk = false;

    protected void Awake()
    {
        _TextLabel.text = MyUtil.GetLocalizeTextWithKey("TouchHere_01");
    }

    void Start()
    {
        _NickLabel.text = UserMgr.Singleton._Nick;

        StartCoroutine("StartCount");
        StartCoroutine("GetList");
    }

    IEnumerator StartCount()
    {
        UIButton _UIButton = _ReloadBtn.GetComponent<UIButton>();
        UISprite _UISprite = _ReloadBtn.GetComponent<UISprite>();

        _UIButton.enabled = false;
        _UISprite.alpha = 0.3f;

        yield return null;
        
        while (true)
        {
            if (_Count <= 0)
            {
                _UIButton.enabled = true;
                _UISprite.alpha = 1.0f;
                _ReloadCountLabel.text = string.Empty;
                yield break;
            }

            _UIButton.enabled = false;
            _UISprite.alpha = 0.3f;
            _ReloadCountLabel.text = _Count.ToString();

            // Counts down once per second. With _Count at 10 the label shows 10 down to 1, then
            // the button is enabled again.
            yield return new WaitForSeconds(1.0f);
            _Count--;
        }
    }

    IEnumerator GetFreeBoardData()
    {
        string _Url = string.Format("https://freeboard.example/IB/TXT/FreeBoard_01_{0}.txt", MyUtil.GetCountryCode());

        // Reset before each request, so a failed request leaves it false and StartWriteText stops.
        // On a request error _ListData keeps its previous contents.
        _FetchOk = false;
        WWW _www = new WWW(_Url);

        yield return _www;

        if (_www.error == null)
        {
            string WebText = _www.text.Trim();

            // An empty file counts as an empty board and a successful fetch.
            if (WebText.Equals(string.Empty))
            {
                _ListData = new MyFreeBoardData();
                _FetchOk = true;
                yield break;
            }

            WebText = Zipper.UnzipString(WebText);

            _ListData = JsonReader.Deserialize<MyFreeBoardData>(WebText);
            _FetchOk = true;
        }
    }

    /// <summary>
    /// Shows loading and clears the slots before fetching. ShowList runs whatever the fetch result,
    /// so it redraws whatever _ListData holds.
    /// </summary>
    IEnumerator GetList()
    {
        _LoadingA.SetActive(true);
        NGUITools.DestroyChildren(_List.transform);

        yield return StartCoroutine("GetFreeBoardData");

        ShowList();
    }

    public void TouchReload()
    {
        // Sets the shared cooldown to ten seconds, then restarts the countdown.
        _Count = 10;
        StartCoroutine("GetList");
        StartCoroutine("StartCount");
    }

    IEnumerator SetFreeBoardData()
    {
        string _Url = "http://freeboard.example/IB/set_text.php";

        string _DataStr = JsonWriter.Serialize(_ListData);
        _DataStr = Zipper.ZipString(_DataStr);

        WWWForm _WwwForm = new WWWForm();
        _WwwForm.AddField("data", _DataStr);
        _WwwForm.AddField("file", "TXT/FreeBoard_01_" + UserMgr.Singleton._CountryCode + ".txt");


        WWW _www = new WWW(_Url, _WwwForm);
        yield return _www;


        if (_www.error == null)
        {
            // On success the list just posted is redrawn; on failure only the busy overlay is
            // hidden.
            ShowList();
        }
        else
        {
            _LoadingB.SetActive(false);
        }
    }

    void ShowList()
    {
        // Works on a reversed copy, so the newest entry appears first while _ListData keeps its
        // oldest-first order.
        List<MyFreeBoardSlot> _Shown = new List<MyFreeBoardSlot>(_ListData.List);
        _Shown.Reverse();
        NGUITools.DestroyChildren(_List.transform);

        for (int i = 0; i < _Shown.Count; ++i)
        {
            Transform _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/FreeBoard_Slot", _List).transform;

            _Slot.FindChild("Nick").GetComponent<UILabel>().text = _Shown[i].Nick;
            _Slot.FindChild("Num").GetComponent<UILabel>().text = _Shown[i].Num + ".";
            _Slot.FindChild("Text").GetComponent<UILabel>().text = _Shown[i].Text;

            // Alternates the row background between child "0" and child "1".
            if (i % 2 == 0)
            {
                _Slot.FindChild("0").gameObject.SetActive(true);
            }
            else
            {
                _Slot.FindChild("1").gameObject.SetActive(true);
            }
        }

        _List.GetComponent<UIGrid>().Reposition();

        _LoadingA.SetActive(false);

        _LoadingB.SetActive(false);
        _TextLabel.text = MyUtil.GetLocalizeTextWithKey("TouchHere_01");
    }

    public void TouchWriteText()
    {
        // Placeholder text still in the label means nothing was typed.
        if (_TextLabel.text.Equals(MyUtil.GetLocalizeTextWithKey("TouchHere_01")))
        {
            return;
        }

        string _DBNick = string.Empty;
        if (_ListData.List.Count != 0)
        {
            _DBNick = _ListData.List[_ListData.List.Count - 1].Nick;
        }
        
        // Refuses to post when the newest entry already carries the player's nickname, so one
        // player cannot post twice in a row.
        if (_DBNick.Equals((string)UserMgr.Singleton._Nick))
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "FreeBoard_Err_01");
            return;
        }

        StartCoroutine("StartWriteText");
    }

    IEnumerator StartWriteText()
    {
        _LoadingB.SetActive(true);

        // Fetches again so the new entry is appended to the latest list.
        yield return StartCoroutine("GetFreeBoardData");

        if (!_FetchOk)
        {
            _LoadingB.SetActive(false);
            yield break;
        }

        string _MyText = _TextLabel.text;

        // Text is cut to at most 50 characters.
        if (_MyText.Length >= 50)
        {
            _MyText = _MyText.Substring(0, 50);
        }

        MyFreeBoardSlot _Slot = new MyFreeBoardSlot();
        _Slot.Nick = UserMgr.Singleton._Nick;
        _Slot.Text = _MyText;
        // Numbering continues from the newest entry: a last Num of "41" makes this entry "42".
        _Slot.Num = (GetLastSlotNum() + 1).ToString();

        _ListData.List.Add(_Slot);

        // Keeps only the newest _SlotCount entries. For example, with 20 allowed and 21 present,
        // the oldest one is removed.
        if (_ListData.List.Count >= _SlotCount)
        {
            _ListData.List.RemoveRange(0, _ListData.List.Count - _SlotCount);
        }

        StartCoroutine("SetFreeBoardData");
    }

    int GetLastSlotNum()
    {
        if (_ListData.List.Count == 0)
        {
            return 0;
        }

        MyFreeBoardSlot _LastSlot = _ListData.List[_ListData.List.Count - 1];

        return int.Parse(_LastSlot.Num);
    }
}
