/*
 * Runs the league entry menu. It shows an enter button while free entries remain, and otherwise a
 * paid reset button. While the player waits, the mode slots flash in turn. A touch picks a random
 * mode, spends one free entry and loads the match scene two seconds later. A countdown poll closes
 * the menu when the league timer runs out. _SelectDone stops a second touch from spending another
 * entry.
 */
using UnityEngine;
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class LeagueBattleMenuUI : MonoBehaviour {

    /// <summary>
    /// Set once a mode is chosen, so later touches on the select button do nothing.
    /// </summary>
    bool _SelectDone;
    public GameObject[] _List;
    public GameObject _Lock;
    public GameObject[] _HideObj;
    public GameObject[] _UnHideObj;

    public UILabel _FreeCountLabel;
    public GameObject _EnterBtn;
    public GameObject _ResetBtn;
    /// <summary>
    /// Computed once in Start, as the config base cost plus the step times the past reset count.
    /// </summary>
    ObscuredInt _ResetCost;

    public UILabel _LateTime;
    public GameObject _WaitUI;
	// Use this for initialization
	void Start () {
        SetResetCost();

        ShowBtn();
        StartCoroutine("ShowLateTime");
        StartCoroutine("RandomSlot");
	}

    /// <summary>
    /// Every half second, copies the league timer text and parses it as a TimeSpan. When the time
    /// is zero or less, the menu is destroyed unless the wait UI is showing.
    /// </summary>
    IEnumerator ShowLateTime() {
        while (true) {
            _LateTime.text = LeagueTimerMgr.Singleton._CurrentLateTime;

            TimeSpan CheckTime = TimeSpan.Parse(_LateTime.text);
            if (CheckTime <= TimeSpan.Parse("00:00:00")) {
                if(!_WaitUI.activeSelf) {
                    Destroy(gameObject);
                }
            }

            yield return new WaitForSeconds(.5f);
        }
    }
    
    void SetResetCost() {
        int BaseCost = MyUtil.GetConfigDB()._Reset_League_FreeEnter_Cost[0];
        // Example with a hypothetical base 10 and step 5: two past resets cost 10 + 2*5 = 20.
        _ResetCost = BaseCost + ((int)UserMgr.Singleton._MyLeagueData._ResetFreeEnterCount * MyUtil.GetConfigDB()._Reset_League_FreeEnter_Cost[1]);
        // The cost never drops below 15. A base of 10 with no resets is raised to 15.
        _ResetCost = System.Math.Max(_ResetCost, 15);
    }

    /// <summary>
    /// Shows one slot at a time, advancing every 0.075 seconds, until TouchSelectBtn stops it.
    /// </summary>
    IEnumerator RandomSlot() {
        int Index = 0;
        while(true) {
            for(int i=0;i<_List.Length;i++) {
                _List[i].SetActive(false);
            }
            _List[Index].SetActive(true);
            Index++;
            if(Index >= _List.Length-1) {
                Index = 0;
            }

            yield return new WaitForSeconds(.075f);
        }
    }

    /// <summary>
    /// If SubCash fails, nothing changes. On success, free entries are refilled from config and the
    /// reset count rises, which makes the next reset cost more.
    /// </summary>
    public void ResetFreeEnter() {
        if (!UserMgr.Singleton.SubCash(_ResetCost)) {
            return;
        }
        UserMgr.Singleton._MyLeagueData._FreeEnterCount = MyUtil.GetConfigDB()._League_FreeEnter;
        UserMgr.Singleton._MyLeagueData._ResetFreeEnterCount++;
        UserMgr.Singleton.SaveUserData();

        SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_03", MyUtil.GetMainUI());
        MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "Reset_League_01");

        // A fresh menu is spawned so its Start recomputes the cost and buttons, and this one is
        // removed.
        SimpleScript.MakeObjectWithParent("UI/League/LeagueBattleMenuUI", MyUtil.GetMainUI());
        Destroy(gameObject);
    }

    void ShowBtn() {
        if (UserMgr.Singleton._MyLeagueData._FreeEnterCount <= 0) {
            _EnterBtn.SetActive(false);
            _ResetBtn.SetActive(true);
            _ResetBtn.transform.FindChild("Cost").GetComponent<UILabel>().text = _ResetCost.ToString("n0");
        } else {
            _EnterBtn.SetActive(true);
            _ResetBtn.SetActive(false);
            ShowFreeEnterCount();
        }
    }

    void ShowFreeEnterCount() {
        _FreeCountLabel.text = UserMgr.Singleton._MyLeagueData._FreeEnterCount.ToString();
    }


    public void TouchSelectBtn() {
        if (UserMgr.Singleton._MyLeagueData._FreeEnterCount < 0) {
            return;
        }

        if (_SelectDone) {
            return;
        }
        _Lock.SetActive(true);

        for (int i = 0; i < _HideObj.Length; i++) {
            _HideObj[i].SetActive(false);
        }
        for (int i = 0; i < _UnHideObj.Length; i++) {
            _UnHideObj[i].SetActive(true);
        }

        _SelectDone = true;

        SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_02", MyUtil.GetMainUI());

        StopCoroutine("RandomSlot");

        for (int i = 0; i < _List.Length; i++) {
            _List[i].SetActive(false);
        }
        // The actual pick is uniform over every slot, independent of where the flashing stopped.
        // Random.Range with ints excludes the upper bound.
        int Index = UnityEngine.Random.Range(0, _List.Length);
        _List[Index].SetActive(true);

        // The entry is spent and saved before the scene loads.
        UserMgr.Singleton._MyLeagueData._FreeEnterCount--;
        UserMgr.Singleton.SaveUserData();

        StartCoroutine("StartLeague");
        MyAudioMgr.instance.PlaySound("MagicArrow_01");
    }


    /// <summary>
    /// After 2 seconds, passes the name of the active slot to SetLeagueCode.
    /// </summary>
    IEnumerator StartLeague() {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < _List.Length; i++) {
            if (_List[i].activeSelf) {
                SetLeagueCode(_List[i].name);
            }
        }
    }

    /// <summary>
    /// Slot names map to a league mode plus a with/without items flag. A name outside the six
    /// listed leaves sd null. _ClonePVP overrides any choice with 1vs1 with items.
    /// </summary>
    void SetLeagueCode(string SlotName) {
        StageData sd = null;
        if (SlotName.Equals("1vs1")) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.OneVsOne, true);
        } else if (SlotName.Equals("FreeForAll")) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.FreeForAll, true);
        } else if (SlotName.Equals("2vs2")) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.TwoVsTwo, true);
        }

        if (SlotName.Equals("1vs1_NoItem")) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.OneVsOne, false);
        } else if (SlotName.Equals("FreeForAll_NoItem")) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.FreeForAll, false);
        } else if (SlotName.Equals("2vs2_NoItem")) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.TwoVsTwo, false);
        }

        if (CustomData._ClonePVP) {
            sd = MyUtil.GetLeagueStageData(MyLeagueMode.OneVsOne, true);
        }
        
        MainSceneMgr._StageData = sd;
        NextMapMgr._LoadingOn = false;
        SimpleScript.LoadScene("NextMap");
    }

}
