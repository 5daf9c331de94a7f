using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoryUI : MonoBehaviour
{
    /// <summary>
    /// 왼쪽 캐릭터
    /// </summary>
    public Transform _LeftChar = null;

    /// <summary>
    /// 오른쪽 캐릭터
    /// </summary>
    public Transform _RightChar = null;

    /// <summary>
    /// 왼쪽 화살표
    /// </summary>
    public GameObject _LeftArrow = null;

    /// <summary>
    /// 오른쪽 화살표
    /// </summary>
    public GameObject _RightArrow = null;

    /// <summary>
    /// 소리치는 이펙트
    /// </summary>
    public GameObject _ShoutEffect = null;

    /// <summary>
    /// Story_3_1_023 같은, 기본 코드
    /// </summary>
    public string _BaseStoryCode;

    /// <summary>
    /// Index of the line on screen. It starts at 1, so the first key is the base code plus _1.
    /// </summary>
    int _CurrentIndex = 1;

    public UILabel _TextLabel = null;

    public Color _NonHighlightColor;

    public void SetStoryCode(string StoryCode)
    {
        // 스토리 코드 저장시키기

        if (SimpleScript.FindList(UserMgr.Singleton._EventCodeList, StoryCode) == false)
        {
            UserMgr.Singleton._EventCodeList.Add(StoryCode);
        }

        string PrecedingCode = StoryCode;
        PrecedingCode = PrecedingCode.Replace("Story_", string.Empty);
        string[] BaseCodeArray = PrecedingCode.Split('_');
        _BaseStoryCode = BaseCodeArray[0] + "_" + BaseCodeArray[1] + "_" + BaseCodeArray[2];

        // Characters are shown before highlighting, because SetHighlightChar tints whichever
        // sprite child ShowChar left active.
        ShowChar(_CurrentIndex);
        SetHighlightChar();
        ShowText();
    }

    /// <summary>
    /// For each side, a code containing None hides that side's sprite and name. Otherwise all
    /// sprite children are hidden, the child named after the code is shown, and the name comes from
    /// the base character code.
    /// </summary>
    void ShowChar(int Index)
    {
        string StoryCode = GetStoryCode(Index);
        string StoryLine = MyUtil.GetLocalizeTextWithKey("Story/" + StoryCode);

        string LeftCode = StoryLine.Split('/') [0];
        string RightCode = StoryLine.Split('/') [1];

        string LeftChar = ConvertCharSpriteName(LeftCode);
        string RightChar = ConvertCharSpriteName(RightCode);

        string LeftCharName = MyUtil.GetCharnameWithBaseCharCode(LeftCode);
        string RightCharName = MyUtil.GetCharnameWithBaseCharCode(RightCode);

        if (SimpleScript.FindString(LeftCode, "None") == true)
        {
            _LeftChar.FindChild("Panel/CharObj").gameObject.SetActive(false);
            _LeftChar.FindChild("Panel/Name").gameObject.SetActive(false);
        }
        else
        {
            Transform LeftCharObj = _LeftChar.FindChild("Panel/CharObj");
            LeftCharObj.gameObject.SetActive(true);
            GameObject LeftNameObj = _LeftChar.FindChild("Panel/Name").gameObject;
            LeftNameObj.gameObject.SetActive(true);

            SimpleScript.AllHideChildren(LeftCharObj);
            LeftCharObj.FindChild(LeftChar).gameObject.SetActive(true);
            LeftNameObj.GetComponent<UILabel>().text = LeftCharName;
        }

        if (SimpleScript.FindString(RightCode, "None") == true)
        {
            _RightChar.FindChild("Panel/CharObj").gameObject.SetActive(false);
            _RightChar.FindChild("Panel/Name").gameObject.SetActive(false);
        }
        else
        {
            Transform RightCharObj = _RightChar.FindChild("Panel/CharObj");
            RightCharObj.gameObject.SetActive(true);
            GameObject RightNameObj = _RightChar.FindChild("Panel/Name").gameObject;
            RightNameObj.gameObject.SetActive(true);

            SimpleScript.AllHideChildren(RightCharObj);
            RightCharObj.FindChild(RightChar).gameObject.SetActive(true);
            RightNameObj.GetComponent<UILabel>().text = RightCharName;
        }
    }

    string ConvertCharSpriteName(string CharCode)
    {
        if(CharCode.Equals("Master") == true)
        {
            return CharCode;
        }

        return CharCode;
    }

    /// <summary>
    /// The dialogue is the fourth '/' part, prefixed with the black color tag. Effect tags are
    /// removed before color names are swapped for hex tags.
    /// </summary>
    void ShowText()
    {
        string StoryCode = GetStoryCode(_CurrentIndex);
        string Text = MyUtil.GetLocalizeTextWithKey("Story/" + StoryCode).Split('/') [3];
        Text = "[000000]" + Text;

        Text = ShowEffect(Text);
        _TextLabel.text = ConvertColorCode(Text);
    }

    /// <summary>
    /// The shout effect is hidden first, so it stays on only for lines carrying [fx_03], which also
    /// starts a camera shake. [fx_01] and [fx_02] each spawn an effect prefab under the main UI.
    /// Every tag found is stripped from the text.
    /// </summary>
    string ShowEffect(string Text)
    {
        _ShoutEffect.SetActive(false);

        if (SimpleScript.FindString(Text, "[fx_03]") == true)
        {
            ShakeCamera._myShakeCam.StartShake(0.1f);
            _ShoutEffect.SetActive(true);

            Text = Text.Replace("[fx_03]", string.Empty);
        }
        if (SimpleScript.FindString(Text, "[fx_01]") == true)
        {
            SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_02", MyUtil.GetMainUI());

            Text = Text.Replace("[fx_01]", string.Empty);
        }
        if (SimpleScript.FindString(Text, "[fx_02]") == true)
        {
            SimpleScript.MakeObjectWithParent("Effect/LobbyScene/ZipJung_01", MyUtil.GetMainUI());
            Text = Text.Replace("[fx_02]", string.Empty);
        }

        return Text;
    }

    /// <summary>
    /// Maps the story's color names to NGUI hex color tags, e.g. [red]Hi becomes [ff6f6f]Hi.
    /// </summary>
    string ConvertColorCode(string Text)
    {
        string ResultValue = Text;

        ResultValue = ResultValue.Replace("[gray]", "[9f9f9f]");
        ResultValue = ResultValue.Replace("[red]", "[ff6f6f]");
        ResultValue = ResultValue.Replace("[yellow]", "[a54e30]");

        return ResultValue;
    }

    /// <summary>
    /// Returns the first child that is active itself (activeSelf), or null if there is none. It is
    /// used to find the sprite ShowChar turned on.
    /// </summary>
    GameObject GetActiveChild(GameObject Target)
    {
        int Count = Target.transform.childCount;
        for (int i = 0; i < Count; i++)
        {
            GameObject child = Target.transform.GetChild(i).gameObject;

            if (child.activeSelf == true)
            {
                return child;
            }
        }

        return null;
    }

    /// <summary>
    /// The third '/' part names the speaker: Left or Right turns that side's sprite and name white,
    /// dims the other side with _NonHighlightColor and shows that side's arrow. A part containing -
    /// dims both sides and shows no arrow. Left is tested first.
    /// </summary>
    void SetHighlightChar()
    {
        string StoryCode = GetStoryCode(_CurrentIndex);

        string StoryLine = MyUtil.GetLocalizeTextWithKey("Story/" + StoryCode);
        string Pos = StoryLine.Split('/') [2];
        _LeftArrow.SetActive(false);
        _RightArrow.SetActive(false);

        if (SimpleScript.FindString(Pos, "Left") == true)
        {
            // Toggling the object off and on makes its components receive OnDisable and OnEnable
            // again.
            _LeftChar.gameObject.SetActive(false);
            _LeftChar.gameObject.SetActive(true);

            // 오른쪽꺼 어둡게 처리       

            _LeftArrow.SetActive(true);

            {
                GameObject RightOnCharIcon = _RightChar.transform.FindChild("Panel/CharObj").gameObject;
                GameObject TargetIcon = GetActiveChild(RightOnCharIcon);

                if (TargetIcon != null)
                {
                    TargetIcon.GetComponent<UISprite>().color = _NonHighlightColor;
                    _RightChar.transform.FindChild("Panel/Name").GetComponent<UILabel>().color = _NonHighlightColor;
                }

                GameObject LeftOnCharIcon = _LeftChar.transform.FindChild("Panel/CharObj").gameObject;
                GameObject TargetIcon2 = GetActiveChild(LeftOnCharIcon);

                if (TargetIcon2 != null)
                {
                    TargetIcon2.GetComponent<UISprite>().color = Color.white;
                    _LeftChar.transform.FindChild("Panel/Name").GetComponent<UILabel>().color = Color.white;
                }
            }
        }
        else if (SimpleScript.FindString(Pos, "Right") == true)
        {
            _RightArrow.SetActive(true);

            _RightChar.gameObject.SetActive(false);
            _RightChar.gameObject.SetActive(true);

            {
                GameObject RightOnCharIcon = _RightChar.transform.FindChild("Panel/CharObj").gameObject;
                GameObject TargetIcon = GetActiveChild(RightOnCharIcon);

                if (TargetIcon != null)
                {
                    TargetIcon.GetComponent<UISprite>().color = Color.white;
                    _RightChar.transform.FindChild("Panel/Name").GetComponent<UILabel>().color = Color.white;
                }

                GameObject LeftOnCharIcon = _LeftChar.transform.FindChild("Panel/CharObj").gameObject;
                GameObject TargetIcon2 = GetActiveChild(LeftOnCharIcon);

                if (TargetIcon2 != null)
                {
                    TargetIcon2.GetComponent<UISprite>().color = _NonHighlightColor;
                    _LeftChar.transform.FindChild("Panel/Name").GetComponent<UILabel>().color = _NonHighlightColor;
                }
            }
        }
        else if(SimpleScript.FindString(Pos, "-") == true)
        {
            GameObject RightOnCharIcon = _RightChar.transform.FindChild("Panel/CharObj").gameObject;
            GameObject TargetIcon = GetActiveChild(RightOnCharIcon);

            if (TargetIcon != null)
            {
                TargetIcon.GetComponent<UISprite>().color = _NonHighlightColor;
                _RightChar.transform.FindChild("Panel/Name").GetComponent<UILabel>().color = _NonHighlightColor;
            }

            GameObject LeftOnCharIcon = _LeftChar.transform.FindChild("Panel/CharObj").gameObject;
            GameObject TargetIcon2 = GetActiveChild(LeftOnCharIcon);

            if (TargetIcon2 != null)
            {
                TargetIcon2.GetComponent<UISprite>().color = _NonHighlightColor;
                _LeftChar.transform.FindChild("Panel/Name").GetComponent<UILabel>().color = _NonHighlightColor;
            }
        }
    }

    string GetStoryCode(int Index)
    {
        return _BaseStoryCode + "_" + Index.ToString();
    }

    /// <summary>
    /// Advances first and then checks the new index, so the last line stays on screen until a touch
    /// finds no next key. Destroying this popup ends the wait in StageSlot.CheckUI.
    /// </summary>
    public void TouchBtn()
    {
        _CurrentIndex++;

        if (CheckStoryCode() == false)
        {
            // 스토리 다 봤으면...

            SimpleScript.MakeObjectWithParent("UI/Lobby/LoadingUI", MyUtil.GetMainUI());

            Destroy(gameObject);
            return;
        }

        ShowChar(_CurrentIndex);

        ShowText();

        SetHighlightChar();

        MyAudioMgr.instance.PlaySound("Page_01");
    }

    /// <summary>
    /// 다음 스토리 코드가 있는지 체크
    /// </summary>
    bool CheckStoryCode()
    {
        // Lines must be numbered without gaps, since the first index whose localized text is empty
        // ends the story.
        string StoryCode = GetStoryCode(_CurrentIndex);

        string Text = I2.Loc.ScriptLocalization.Get("Story/" + StoryCode);

        if (Text == string.Empty)
        {
            // 없는 스토리
            return false;
        }

        return true;
    }


}
