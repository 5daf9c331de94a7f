/*
 * Drives one entry in a stage list: from a stage code it loads the stage data, decides from the
 * user's open-stage list whether the slot is open, and fills in the labels, theme art, story
 * marker and delivery marker. SetStageCode runs these setup steps in order. ShowStageLevel reads
 * _isOpen, so it is meant to run after setup. SetInfinityMode is a separate setup for infinity
 * slots. On touch, TouchBtn does one of three things: it opens the auto-play flow, starts a
 * delivery stage directly, or runs the CheckUI coroutine. CheckUI shows the warning, repeat-play
 * and story popups one after another, then stores the stage data on MainSceneMgr and loads the
 * NextMap scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using I2.Loc;
using UnityEngine.SceneManagement;
using MyUnityLib;

public class StageSlot : MonoBehaviour
{
    /// <summary>
    /// 어떤 스테이지 타입인지
    /// </summary>
    public StageType _StageType;

    /// <summary>
    /// 스테이지 코드
    /// 예 : Stage_1_01_1
    /// </summary>
    public string _StageCode;

    /// <summary>
    /// 스테이지 코드 라벨
    /// 예 : 1-1
    /// </summary>
    public UILabel _StageCodeName = null;

    /// <summary>
    /// 스테이지 이름 라벨
    /// </summary>
    public UILabel _StageName = null;

    /// <summary>
    /// 스테이지 잠김 표시자
    /// </summary>
    public GameObject _Lock = null;

    /// <summary>
    /// 경험치 라벨
    /// </summary>
    public UILabel _ExpLabel = null;

    /// <summary>
    /// 돈 라벨
    /// </summary>
    public UILabel _BPLabel = null;

    /// <summary>
    /// 테마 생성시킬 장소
    /// </summary>
    public Transform _Theme = null;

    /// <summary>
    /// new 표시되는지 체크
    /// </summary>
    bool _isNewStage = false;

    /// <summary>
    /// Stage data resolved from _StageCode. Its rewards fill the labels, its sub-stage list drives
    /// the level estimate, and it is what CheckUI hands to MainSceneMgr on entry.
    /// </summary>
    StageData _StageData;

    /// <summary>
    /// 스테이지가 오픈되어 있는지 체크
    /// </summary>
    public bool _isOpen = false;

    /// <summary>
    /// Parent list UI, looked up only in SetStageCode. TouchBtn and CheckUI read its auto-play and
    /// view-story flags.
    /// </summary>
    StageListUI _StageListUI = null;

    /// <summary>
    /// 스토리 있는지 체크
    /// </summary>
    bool _HaveStory = false;

    /// <summary>
    /// 레벨, newImage가 있는 거
    /// </summary>
    public GameObject _NormalUI = null;

    /// <summary>
    /// 무한 모드, 어려운 모드의 Ui
    /// </summary>
    public GameObject _InfinityUI = null;

    /// <summary>
    /// The accepted delivery order whose stage code matches this slot, set by CheckDeliverySlot.
    /// TouchBtn builds the delivery stage data from it.
    /// </summary>
    DeliveryData _DeliveryData = null;

    /// <summary>
    /// 배달용 스테이지인지 체크
    /// </summary>
    public bool _isDeliveryStage = false;

    /// <summary>
    /// Full setup for a normal slot. The story check must run before SetOpen, because
    /// CheckDeliverySlot (called from SetOpen) hides the Story marker again for a delivery stage.
    /// The theme number is the second underscore-separated part of the code, e.g. 1 for
    /// Stage_1_01_1.
    /// </summary>
    public void SetStageCode(string StageCode)
    {
        _StageListUI = GetComponentInParent<StageListUI>();
        _StageCode = StageCode;
        _StageData = MyUtil.GetNewStageData(_StageCode);

        CheckStoryIcon();
        SetOpen();
        ShowStageInfo();
        ShowTheme();
    }

    /// <summary>
    /// Setup for an infinity slot: it swaps the normal UI for the infinity UI. The slot opens only
    /// when the user's event list holds the clear record of the theme's stage 10, e.g. a code
    /// Stage_3_... checks Clear_Stage_3_10_1.
    /// </summary>
    public void SetInfinityMode(string StageCode)
    {
        _isNewStage = false;
        _NormalUI.SetActive(false);
        _InfinityUI.SetActive(true);

        int ThemeNum = int.Parse(StageCode.Split('_') [1]);

        string ClearCode = "Stage_" + ThemeNum + "_10_1";
        // This branch only unlocks. When the record is missing, the lock, button and _isOpen are
        // left as they were.
        if (SimpleScript.FindList(UserMgr.Singleton._EventCodeList, "Clear_" + ClearCode) == true)
        {
            _Lock.SetActive(false);
            transform.FindChild("Btn").GetComponent<UIButton>().enabled = true;
            _isOpen = true;
        }

        // The per-theme index list is zero-based, so theme 3 reads entry 2.
        _StageCodeName.text = "Potal-" + UserMgr.Singleton._ClearInfinityStageIndex[ThemeNum - 1];
        _StageCode = StageCode;
        // Unlike SetStageCode, no story, theme art, reward labels or open-stage check run here,
        // and the data comes from the infinity lookup.
        _StageData = MyUtil.GetInfinityStageData(_StageCode);

        _StageType = StageType.Infinity;
    }

    /// <summary>
    /// Fills the infinity panel from a theme's best character record: the nickname, the "Potal-"
    /// number with group separators and the unique point. It also turns the title on.
    /// </summary>
    public void SetInifinityCharData(MyThemeBestCharData ThemeBestCharData)
    {
        Transform InfinityUi = transform.FindChild("InfinityMode");
        InfinityUi.FindChild("Nick").GetComponent<UILabel>().text = ThemeBestCharData._Nick;
        InfinityUi.FindChild("Current").GetComponent<UILabel>().text = "Potal-" + ThemeBestCharData._PotalNum.ToString("n0");
        InfinityUi.FindChild("Title").gameObject.SetActive(true);

        InfinityUi.FindChild("UniquePoint").GetComponent<UILabel>().text = ThemeBestCharData._UniquePoint.ToString();
    }

    /// <summary>
    /// 스토리 아이콘 체크
    /// </summary>
    void CheckStoryIcon()
    {
        string Text = ScriptLocalization.Get("Story/" + _StageCode);
        // A non-empty localized text under Story/<stage code> is what marks the stage as having a
        // story. CheckUI plays the story only when _HaveStory is set.
        if (Text != string.Empty)
        {
            _HaveStory = true;
            _NormalUI.transform.FindChild("Story").gameObject.SetActive(true);
        }
        else
        {
            _HaveStory = false;

            _NormalUI.transform.FindChild("Story").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 스테이지 레벨 프로그래스바
    /// </summary>
    public void ShowStageLevel()
    {
        // Rates difficulty by averaging ATK and DEF over every wave-1 and wave-2 monster of all
        // sub-stages in _StageData, turning the averages into a battle point and comparing it with
        // the current character's. The bar is monster BP / my BP / 0.6, clamped to 0.1..1. For
        // example, monster 300 vs mine 1000 gives 0.5, and 600 vs 1000 gives 1.0. CheckUI warns at
        // 0.825 or more.
        UIProgressBar LvProgress = _NormalUI.transform.FindChild("Level/Level_Progress").GetComponent<UIProgressBar>();

        string ThemeNumCode = _StageCode.Split('_') [1];
        int ThemeCode = int.Parse(ThemeNumCode);

        // Theme numbers of 1000 and up get the HardMode marker instead of the level bar, and no
        // estimate is made.
        if (ThemeCode >= 1000)
        {
            _NormalUI.transform.FindChild("Level").gameObject.SetActive(false);
            _NormalUI.transform.FindChild("HardMode").gameObject.SetActive(true);

            return;
        }

        // A locked slot shows an empty bar. _isOpen must already be set by SetOpen or
        // SetInfinityMode.
        if (_isOpen == false)
        {
            LvProgress.value = 0;

            return;
        }

        // The two lists run in parallel: entry i of LvList is the level of monster i, taken from
        // its sub-stage's _Mob_Lv.
        List<string> MonsterCodeList = new List<string>();
        List<int> LvList = new List<int>();

        for (int i = 0; i < _StageData._StageCodeList.Count; i++)
        {
            int MonsterCount = G2U._Stage_DB.GetRow(_StageData._StageCodeList[i]).
                _Wave1_Mob_List.Count;

            for (int j = 0; j < MonsterCount; j++)
            {
                MonsterCodeList.Add(G2U._Stage_DB.GetRow(_StageData._StageCodeList[i])._Wave1_Mob_List[j]);

                LvList.Add(G2U._Stage_DB.GetRow(_StageData._StageCodeList[i])._Mob_Lv);
            }
        }

        // Wave-2 monsters are appended after all wave-1 monsters. The order does not affect the
        // result, since only averages are used.
        for (int i = 0; i < _StageData._StageCodeList.Count; i++)
        {
            int MonsterCount = G2U._Stage_DB.GetRow(_StageData._StageCodeList[i]).
                _Wave2_Mob_List.Count;

            for (int j = 0; j < MonsterCount; j++)
            {
                MonsterCodeList.Add(G2U._Stage_DB.GetRow(_StageData._StageCodeList[i])._Wave2_Mob_List[j]);

                LvList.Add(G2U._Stage_DB.GetRow(_StageData._StageCodeList[i])._Mob_Lv);
            }
        }

        int TotalAtk = 0;
        int TotalDef = 0;

        for (int i = 0; i < MonsterCodeList.Count; i++)
        {
            TotalAtk += (int)GetMonsterStat(MonsterCodeList[i], LvList[i], "ATK");
            TotalDef += (int)GetMonsterStat(MonsterCodeList[i], LvList[i], "DEF");
        }

        int MonsterCount2 = MonsterCodeList.Count;
        // Integer division truncates the averages, e.g. an ATK total of 250 over 3 monsters gives
        // 83.
        TotalAtk = TotalAtk / MonsterCount2;
        TotalDef = TotalDef / MonsterCount2;

        // A blank CharData carrying only the averaged ATK and DEF lets the monsters be rated with
        // the same battle-point formula as the player's character.
        CharData TargetCharData = new CharData();
        TargetCharData._PassiveData._ATK = TotalAtk;
        TargetCharData._PassiveData._DEF = TotalDef;

        int MyCharBP = MyUtil.ConvertBattlePoint(MyUtil.GetCurrentCharData());
        int MonsterBP = MyUtil.ConvertBattlePoint(TargetCharData);

        float ResultBp = (float)MonsterBP / (float)MyCharBP / (float)0.6;

        // Clamping keeps at least a tenth of the bar filled for easy stages and caps hard ones at
        // full.
        ResultBp = Math.Min(ResultBp, 1.0f);
        ResultBp = Math.Max(ResultBp, 0.1f);

        LvProgress.value = ResultBp;
    }

    /// <summary>
    /// Returns the base ATK or DEF from the monster table plus per-level growth: _Inc_Stat[0] for
    /// ATK or [1] for DEF, times level minus 1. For example, ATK 20 with growth 3 at level 5 gives
    /// 20 + 3*4 = 32, and level 1 gives the base. A monster with an empty _Inc_Stat gets no growth,
    /// and any stat code other than ATK or DEF returns 0.
    /// </summary>
    float GetMonsterStat(string MobCode, int MobLv, string StatCode)
    {
        float ResultValue = 0;

        if (StatCode.Equals("ATK") == true)
        {
            ResultValue = G2U._Monster_DB.GetRow(MobCode)._ATK;

            if (G2U._Monster_DB.GetRow(MobCode)._Inc_Stat.Count != 0)
            {
                ResultValue += G2U._Monster_DB.GetRow(MobCode)._Inc_Stat[0] * (MobLv - 1);
            }
        }

        if (StatCode.Equals("DEF") == true)
        {
            ResultValue = G2U._Monster_DB.GetRow(MobCode)._DEF;

            if (G2U._Monster_DB.GetRow(MobCode)._Inc_Stat.Count != 0)
            {
                ResultValue += G2U._Monster_DB.GetRow(MobCode)._Inc_Stat[1] * (MobLv - 1);
            }
        }

        return ResultValue;

    }

    /// <summary>
    /// 새로 추가된 스테이지인지 체크
    /// </summary>
    void ShowNew()
    {
        // Sets the new flag and marker only. Nothing here clears them. A new stage skips the
        // repeat-play popup in CheckUI and is refused by UseAutoPlayKey.
        if (MyUtil.CheckNewStage(_StageCode) == true)
        {
            _isNewStage = true;
            _StageCodeName.transform.FindChild("New").gameObject.SetActive(true);
        }
    }

    void ShowTheme()
    {
        string ThemeNumCode = _StageCode.Split('_') [1];
        int ThemeNum = int.Parse(ThemeNumCode);

        // Modulo 1000 makes theme 1002 and theme 2 use the same art child, named 2.
        ThemeNum = ThemeNum % 1000;

        _Theme.transform.FindChild(ThemeNum.ToString()).gameObject.SetActive(true);
    }

    void ShowStageInfo()
    {
        // For Stage_1_01_1 the body is 1_01_1, giving theme 1 and second part 01, so the label
        // reads 1-01. The theme is also reduced modulo 1000 here.
        string CodeBody = _StageCode.Replace("Stage_", string.Empty);
        string ThemeNumCode = CodeBody.Split('_') [0];

        int ThemeNum = int.Parse(ThemeNumCode);

        ThemeNum = ThemeNum % 1000;

        _StageCodeName.text = string.Format("{0}-{1}", ThemeNum.ToString(), CodeBody.Split('_') [1]);

        _StageName.text = MyUtil.GetStageName(_StageCode);

        // Rewards use the culture's group separator, e.g. 12500 shows as 12,500 under an English
        // culture.
        _ExpLabel.text = "EXP + " + _StageData._RewardExp.ToString("n0");

        _BPLabel.text = _StageData._Reward_BP.ToString("n0");
    }

    /// <summary>
    /// A slot is open only when its exact stage code is in the user's open-stage list. Both
    /// branches set the lock, the button's UIButton and _isOpen together. The new marker and the
    /// delivery check apply only to open slots.
    /// </summary>
    public void SetOpen()
    {
        if (SimpleScript.FindList(UserMgr.Singleton._OpenStageList, _StageCode) == true)
        {
            // ShowNew runs before CheckDeliverySlot so that a delivery stage's New marker is
            // hidden again afterwards.
            ShowNew();

            _Lock.SetActive(false);
            transform.FindChild("Btn").GetComponent<UIButton>().enabled = true;
            _isOpen = true;

            CheckDeliverySlot();
        }
        else
        {
            _Lock.SetActive(true);
            transform.FindChild("Btn").GetComponent<UIButton>().enabled = false;
            _isOpen = false;
        }
    }

    /// <summary>
    /// Takes the first accepted delivery order whose stage code equals this slot's. That order
    /// becomes _DeliveryData, and the slot shows the Delivery marker in place of Story, Level and
    /// New. Orders not yet accepted are ignored.
    /// </summary>
    void CheckDeliverySlot()
    {
        int OrderCount = UserMgr.Singleton._MyDeliveryData._DeliveryList.Count;
        for (int i = 0; i < OrderCount; i++)
        {
            DeliveryData tempData = UserMgr.Singleton._MyDeliveryData._DeliveryList[i];
            if (tempData._Accept == true)
            {
                if (_StageCode.Equals(tempData._StageCode) == true)
                {
                    _isDeliveryStage = true;
                    _DeliveryData = tempData;

                    _NormalUI.transform.FindChild("Delivery").gameObject.SetActive(true);
                    _NormalUI.transform.FindChild("Story").gameObject.SetActive(false);
                    _NormalUI.transform.FindChild("Level").gameObject.SetActive(false);

                    _StageCodeName.transform.FindChild("New").gameObject.SetActive(false);

                    return;
                }
            }
        }
    }

    /// <summary>
    /// In auto-play mode, delivery and infinity stages get an alert and other stages go to
    /// UseAutoPlayKey. Otherwise a delivery stage enters NextMap at once, with stage data fetched
    /// for the order's stage code and marked Delivery, skipping CheckUI's popups.
    /// </summary>
    public void TouchBtn()
    {
        // 만약 소탕 모드라면?
        if (_StageListUI._UseAutoPlayKey == true)
        {
            if (_isDeliveryStage == true ||
                _StageType == StageType.Infinity)
            {
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_10");

                return;
            }

            UseAutoPlayKey();

            return;
        }

        if (_isDeliveryStage == true)
        {
            StageData tempStageData = MyUtil.GetNewStageData(_DeliveryData._StageCode);
            tempStageData._StageMode = StageMode.Delivery;
            tempStageData._DeliveryData = _DeliveryData;

            MainSceneMgr._StageData = tempStageData;

            // User data is saved and HP refilled before the scene load, just as at the end of
            // CheckUI.
            UserMgr.Singleton.SaveUserData();
            UserMgr.Singleton.FullChargeHp();

            SceneManager.LoadScene("NextMap");
        }
        else
        {
            StartCoroutine("CheckUI");
        }
    }


    /// <summary>
    /// 어려운 스테이지라 다시 경고창을 띄울 것인지,
    /// 테마 입장 전 스토리를 봐야되는지 체크
    /// </summary>
    IEnumerator CheckUI()
    {
        ////////////////////////////// 실제 Ui 체크

        UIProgressBar LvProgressBar = _NormalUI.transform.FindChild("Level/Level_Progress").GetComponent<UIProgressBar>();

        // Runs the entry checks in sequence, each waiting frame by frame on its popup: a warning
        // for a normal-theme stage whose bar is at 0.825 or more, a repeat-play prompt for a stage
        // not marked new, then the story if there is one. Cancelling either of the first two
        // destroys the popup and ends the coroutine without entering. The bar value is whatever
        // ShowStageLevel last set.
        string ThemeNumCode = _StageCode.Split('_') [1];
        int ThemeCode = int.Parse(ThemeNumCode);

        if (ThemeCode < 1000 &&
            _StageType != StageType.Infinity &&
            LvProgressBar.value >= 0.825f)
        {
            GameObject NewObj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/WarningStageUI",
                                    MyUtil.GetMainUI());

            WarningStageUI NewComponent = NewObj.GetComponent<WarningStageUI>();

            // _isCancel is tested before the null check. Once the popup destroys itself on
            // confirm, Unity's overloaded == null turns true and the wait ends.
            while (true)
            {
                if (NewComponent._isCancel == true)
                {
                    Destroy(NewObj);
                    yield break;
                }

                if (NewObj == null)
                {
                    break;
                }

                yield return null;
            }
        }

        // The repeat-play prompt is skipped for new and infinity stages and is waited on the same
        // way as the warning.
        if (_isNewStage == false &&
            _StageType != StageType.Infinity)
        {
            // 반복 플레이 체크
            GameObject NewObj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/CheckLoopPlay",
                                    MyUtil.GetMainUI());

            CheckLoopPlay NewComponent = NewObj.GetComponent<CheckLoopPlay>();

            while (true)
            {
                if (NewComponent._isCancel == true)
                {
                    Destroy(NewObj);
                    yield break;
                }

                if (NewObj == null)
                {
                    break;
                }

                yield return null;
            }
        }

        if (_HaveStory == true)
        {
            // 테마 입장 전 스토리 재생

            string StoryCode = "Story_" + _StageCode;

            // The story plays if the list's view-story option is on or the user lacks its Story_
            // code. StoryUI.SetStoryCode adds that code, so without the option the story plays
            // once.
            if (_StageListUI._CheckViewStory == true ||
                SimpleScript.FindList(UserMgr.Singleton._EventCodeList, StoryCode) == false)
            {
                GameObject NewObj = SimpleScript.MakeObjectWithParent("UI/Lobby/Story_UI",
                                        MyUtil.GetMainUI());

                StoryUI NewComponent = NewObj.GetComponent<StoryUI>();
                NewComponent.SetStoryCode(StoryCode);

                // StoryUI destroys itself after its last line, which ends this wait.
                while (true)
                {
                    if (NewObj == null)
                    {
                        break;
                    }

                    yield return null;
                }
            }
        }

        // 스토리 보기 체크
        if (_StageListUI._CheckViewStory == true)
        {
            // With view-story on, every copy of the stage's event code is removed from the user's
            // event list. After each removal, i and Count step back so the element that slid into
            // slot i is also checked and the loop stays in range.
            string EventCode = G2U._Stage_DB.GetRow(_StageCode)._Event_Code;

            if (EventCode != string.Empty)
            {
                int Count = UserMgr.Singleton._EventCodeList.Count;
                for (int i = 0; i < Count; i++)
                {
                    if (UserMgr.Singleton._EventCodeList[i].Equals(EventCode) == true)
                    {
                        UserMgr.Singleton._EventCodeList.RemoveAt(i);
                        i--;
                        Count--;
                    }
                }
            }
        }

        UserMgr.Singleton.SaveUserData();
        UserMgr.Singleton.FullChargeHp();

        // The stage data is handed over through the static MainSceneMgr._StageData before the
        // scene load.
        MainSceneMgr._StageData = _StageData;

        SceneManager.LoadScene("NextMap");
    }

    void UseAutoPlayKey()
    {
        GameObject TargetUI = null;

        // The auto-play popup is parented under the lobby main UI if present, otherwise under the
        // blacksmith UI. With neither, TargetUI stays null.
        if (LobbyMainUI.Singleton != null)
        {
            TargetUI = LobbyMainUI.Singleton._MainUI;
        }
        else if (BlackSmithUI.Singleton != null)
        {
            TargetUI = BlackSmithUI.Singleton._MainUI;
        }

        // 소탕권 개수 체크

        int GameTicketCount = MyUtil.GetItemCountFromInventory("Item_000510");

        // At least one Item_000510 is required. This count check comes before the new-stage check,
        // so with none left, its alert is the one shown.
        if (GameTicketCount <= 0)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "더 이상 소탕권이 없습니다.");

            return;
        }

        // new 아이템은 반복 플레이 금지.
        if (_isNewStage == true)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "AutoPlayErr_01");
            return;
        }

        // AutoPlayUI receives only the stage code and takes over from here.
        GameObject NewObj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/AutoPlayUI", TargetUI);

        AutoPlayUI TargetComponent = NewObj.GetComponent<AutoPlayUI>();
        TargetComponent.SetStageCode(_StageCode);
    }
}
