/*
 * Shows the player's league profile: level icon and name, experience toward the level's maximum,
 * win rate, rank point and chosen title. It also lets the player buy and select titles.
 * _CurrentTitleIndex is the title being browsed, from 0 to _MaxTitleCode. Only SetLeagueTitle
 * writes it back as the active title. TouchLeagueInfo lists every Rank_NN reward row.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LeagueInfoUI : MonoBehaviour {

    public UIProgressBar _ExpProgressBar;
    public UILabel _ExpPercentLabel;
    public UILabel _ExpDetailLabel;

    public UILabel _WinCount;
    public UILabel _LoseCount;
    public UILabel _BattlePercent;

    public GameObject _InfoUI;

    /// <summary>
    /// The title being browsed, kept separate from the active title until SetLeagueTitle copies it
    /// over.
    /// </summary>
    ObscuredInt _CurrentTitleIndex = -1;
    public UILabel _TitleLabel;
    public ObscuredInt _AddTitleCost;
    public GameObject _AddTitleUI;
    public UILabel _TitleCountLabel;

    public UILabel _RankPointLabel;


    public UILabel _LeagueNameLabel;

    public UISprite _LeagueIcon;


    // Use this for initialization
    void Start()
    {
        // The browse index starts on the title currently in use.
        _CurrentTitleIndex = UserMgr.Singleton._MyLeagueData._TitleCode;
        // CheckLeagueLevel runs before the level-dependent displays below.
        MyUtil.CheckLeagueLevel();
        SetAddTitleCost();
        ShowWinInfo();
        ShowExp();
        ShowTitle();
        ShowLeagueName();
        ShowLeagueIcon();

        _RankPointLabel.text = MyUtil.GetLeagueRankPoint().ToString("n0");
    }
    
    void SetAddTitleCost() {
        // The price grows with owned titles: _MaxTitleCode 2 gives 1000 * 3 = 3000 coins.
        _AddTitleCost = 1000 * ((int)UserMgr.Singleton._MyLeagueData._MaxTitleCode + 1);
    }

    public void HideAddTitleUI() {
        _AddTitleUI.SetActive(false);
    }

    public void SetLeagueTitle() {
        MyAudioMgr.instance.PlaySound("Potal_01");
        SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_02", MyUtil.GetMainUI());
        UserMgr.Singleton._MyLeagueData._TitleCode = _CurrentTitleIndex;
        _AddTitleUI.SetActive(false);
        ShowTitle();
    }


    void ShowLeagueIcon() {
        int Code = (int)UserMgr.Singleton._MyLeagueData._Lv;
        _LeagueIcon.spriteName = G2U._League_DB.GetRow("League_Lv" + (Code).ToString())._IconSprite;
        _LeagueIcon.MakePixelPerfect();
    }

    void ShowLeagueName() {
       int Code = (int)UserMgr.Singleton._MyLeagueData._Lv;
       _LeagueNameLabel.text = MyUtil.GetLeagueLvName(Code);
    }


    public void TouchAddTitle() {
        // Requires a localized text for the next title, numbered _MaxTitleCode + 2. Example:
        // _MaxTitleCode 2 checks "LeagueTitle_04". Without it the player gets an alert and pays
        // nothing.
        bool TextExist = MyUtil.CheckLocalizeText("LeagueTitle/LeagueTitle_" + ((int)UserMgr.Singleton._MyLeagueData._MaxTitleCode + 2).ToString("00"));
        if (!TextExist) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoTitle_01");
            return;
        }
        // Coins are taken only after the text check passes. The cost is recomputed after the
        // purchase.
        if(UserMgr.Singleton.SubCoin(_AddTitleCost)) {
            UserMgr.Singleton._MyLeagueData._MaxTitleCode++;
            string LocalizeText = MyUtil.GetLeagueTitle(UserMgr.Singleton._MyLeagueData._MaxTitleCode);
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "LeagueTitle_01", LocalizeText);
            ShowTitleCount();
            MyAudioMgr.instance.PlaySound("BlackSmith_GetExp_01");
            UserMgr.Singleton.SaveUserData();
            SetAddTitleCost();
            ShowTitleChangeUI();
            ShowTitle();
        }
    }

    /// <summary>
    /// A sender named "&gt;" steps forward and anything else steps back. The index is clamped to
    /// the range 0 to _MaxTitleCode.
    /// </summary>
    public void TouchChangeTitle(GameObject sender) {
        if (sender.name.Equals(">")) {
            _CurrentTitleIndex++;
            _CurrentTitleIndex = System.Math.Min(_CurrentTitleIndex, UserMgr.Singleton._MyLeagueData._MaxTitleCode);
            MyAudioMgr.instance.PlaySound("Touch_01");
        } else {
            _CurrentTitleIndex--;
            _CurrentTitleIndex = System.Math.Max(_CurrentTitleIndex, 0);
            MyAudioMgr.instance.PlaySound("Touch_01");
        }
        _AddTitleUI.transform.FindChild("UI/Title").GetComponent<UILabel>().text = MyUtil.GetLeagueTitle(_CurrentTitleIndex);
        ShowTitleCount();
    }

    public void ShowTitleChangeUI() {
        _AddTitleUI.SetActive(true);
        _AddTitleUI.transform.FindChild("UI/Title").GetComponent<UILabel>().text = MyUtil.GetLeagueTitle(_CurrentTitleIndex);
        _AddTitleUI.transform.FindChild("UI/Cost").GetComponent<UILabel>().text = _AddTitleCost.ToString("n0");
    }

    void ShowTitle() {
        _TitleLabel.text = MyUtil.GetLeagueTitle(_CurrentTitleIndex);
        ShowTitleCount();
    }

    void ShowTitleCount() {
        // Shows a 1-based position. Example: index 0 with _MaxTitleCode 2 shows "(1/3)".
        _TitleCountLabel.text = "(" + ((int)_CurrentTitleIndex + 1).ToString() + "/" + ( UserMgr.Singleton._MyLeagueData._MaxTitleCode+1).ToString() + ")";
    }

    void ShowExp() {
        int Code = (int)UserMgr.Singleton._MyLeagueData._Lv;
        int LeagueMaxExp = G2U._League_DB.GetRow("League_Lv" + (Code).ToString())._MaxExp;
        // Example: 450 exp toward a maximum of 1000 gives 0.45, shown as "45%" and "(450/1,000)".
        float Percent = (float)(int)UserMgr.Singleton._MyLeagueData._Exp / (float)LeagueMaxExp;
        _ExpProgressBar.value = Percent;

        _ExpPercentLabel.text = (Percent * 100).ToString("0") + "%";
        _ExpDetailLabel.text = "(" + UserMgr.Singleton._MyLeagueData._Exp.ToString("n0") + "/" + LeagueMaxExp.ToString("n0") + ")";

    }

    public void TouchResetWinCount() {
        // Clearing the record costs 10 cash. Nothing changes if SubCash fails.
        if (UserMgr.Singleton.SubCash(10)) {
            UserMgr.Singleton._MyLeagueData._WinCount = 0;
            UserMgr.Singleton._MyLeagueData._LoseCount = 0;
            ShowWinInfo();
            MyUtil.ShowAlertWithLocalizeKey("ResetWinCount");
            UserMgr.Singleton.SaveUserData();
        }

    }

    void ShowWinInfo() {
        // Negative stored counts are shown as 0.
        int WinCount = System.Math.Max(0, (int)UserMgr.Singleton._MyLeagueData._WinCount);
        int LoseCount = System.Math.Max(0, (int)UserMgr.Singleton._MyLeagueData._LoseCount);
        _WinCount.text = WinCount.ToString("n0");
        _LoseCount.text = LoseCount.ToString("n0");

        float Percent = (float)WinCount / (float)(WinCount + LoseCount);
        // 0/0 with no games gives NaN, shown as "0%".
        if (float.IsNaN(Percent) || Percent <= 0f) {
            _BattlePercent.text = "0%";
        } else {
            _BattlePercent.text = (Percent * 100).ToString("0.0") + "%";
        }

    }

    public void TouchLeagueInfo() {
        _InfoUI.SetActive(true);
        GameObject Grid = _InfoUI.transform.FindChild("UI/Panel/Grid").gameObject;
        NGUITools.DestroyChildren(Grid.transform);
        int Size = 0;
        // Counts consecutive Rank_NN rows, like GetRankDBCount in the result screen.
        for(int i=1;;i++) {
          
            Size++;
            if(G2U._League_DB.GetRow("Rank_" + (i).ToString("00")) == null) {
                Size--;
                break;
            }
        }

        for (int i = 0; i < Size; i++) {
            string Code = "Rank_" + (i+1).ToString("00");
            int Min = G2U._League_DB.GetRow(Code)._RankRange[0];
            int Max = G2U._League_DB.GetRow(Code)._RankRange[1];
            int RewardCash = G2U._League_DB.GetRow(Code)._Reward[0];
            int RewardKey = G2U._League_DB.GetRow(Code)._Reward[1];

            Transform SlotTrans = SimpleScript.MakeObjectWithParent("UI/League/LeagueInfoSlot", Grid).transform;

            if (Min == Max) {
                SlotTrans.FindChild("Rank").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("Rank_01", Min.ToString());
            } else {
                SlotTrans.FindChild("Rank").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("Rank_02", Min.ToString(), Max.ToString());
            }

            // A row whose Max is 999 replaces the label with the Rank_03 text, which uses Min
            // only.
            if (Max == 999) {
                SlotTrans.FindChild("Rank").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("Rank_03", Min.ToString());
            }

            SlotTrans.FindChild("Cash").GetComponent<UILabel>().text = RewardCash.ToString("n0");
            SlotTrans.FindChild("GoldKey").GetComponent<UILabel>().text = RewardKey.ToString("n0");

        }
        // The grid is laid out and the scroll reset after all slots exist.
        Grid.GetComponent<UIGrid>().Reposition();
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
