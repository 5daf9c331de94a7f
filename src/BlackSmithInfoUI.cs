/*
 * Lets the player select up to _MaxCount unequipped items and feed them to the blacksmith as
 * experience. A live preview of the gain is shown, and sending consumes the items and levels the
 * blacksmith up while experience reaches the threshold. _UniqueIDList and _SelectCount are changed
 * together by SetUniqueID and reset together at the end of SendStart. _CheckLevelUP is set inside
 * CheckBlackSmithLevelUp during a send and is read and cleared by SendStart. All progress lives on
 * UserMgr.Singleton._MyBlackSmith, and the changes are saved at the end of each send.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections.Generic;
using SA.Analytics.Google;

public class BlackSmithInfoUI : MonoBehaviour
{
    /// <summary>
    /// Selected item IDs. SetUniqueID toggles membership, so an ID appears at most once.
    /// </summary>
    public List<int> _UniqueIDList = new List<int>();

    public UILabel _LvLabel;
    public UILabel _CurrentExpLabel;
    public UIProgressBar _PreExpProgressBar;
    public UIProgressBar _ExpProgressBar;
    public UILabel _ExpPercentLabel;
    public UILabel _PreGetExpLabel;
    public GameObject _GetExpObj;
    public GameObject _LevelUpEffectObj;

    Google2u.Config_DbRow _ConfigDB;

    /// <summary>
    /// Set by CheckBlackSmithLevelUp during a send, then consumed and cleared at the end of
    /// SendStart.
    /// </summary>
    bool _CheckLevelUP;

    /// <summary>
    /// Kept equal to _UniqueIDList.Count by SetUniqueID and reset to 0 by SendStart.
    /// </summary>
    int _SelectCount;
    int _MaxCount = 10;

    void Start()
    {
        ShowBlackSmithInfo();
    }


    /// <summary>
    /// Returns false only when the item has just been added to the selection. It returns true when
    /// the item was deselected, is equipped, or the cap was reached.
    /// </summary>
    public bool SetUniqueID(int UniqueID)
    {
        if (MyUtil.CheckEquipItem(UniqueID)) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "장착 중인 장비는 건네줄 수 없습니다");
            return true;
        }

        bool _Result = _UniqueIDList.FindList(UniqueID);
        if (_Result) {
            _SelectCount--;
            _UniqueIDList.Remove(UniqueID);
        }
        else {
            // With _MaxCount 10, the eleventh pick is refused and the cap value is passed into the
            // alert text.
            if (_SelectCount >= _MaxCount) {
                string _MaxText = _MaxCount.ToString();
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Sel_01", _MaxText);
                return true;
            }
            _SelectCount++;
            _UniqueIDList.Add(UniqueID);
        }

        // The preview is recalculated after every change, including deselection.
        ShowPreGetExpLabel();

        return _Result;
    }

    public void SendStart()
    {
        if (_UniqueIDList.Count == 0) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoSendItem_02");
            return;
        }

        _PreGetExpLabel.text = "EXP +0";

        // Each point value is read before StartGetExp removes that item, because GetExpPoint looks
        // the item up by its unique ID.
        int _TotalPoint = 0;
        for (int i = 0; i < _UniqueIDList.Count; i++) {
            _TotalPoint += GetExpPoint(_UniqueIDList[i]);
            StartGetExp(_UniqueIDList[i]);
        }

        _GetExpObj.SetActive(false);
        _GetExpObj.SetActive(true);
        _GetExpObj.GetComponentInChildren<UILabel>().text = "Exp +" + _TotalPoint.ToString("n0");

        ShowBlackSmithInfo();

        MyUtil.GetMainUI().GetComponentInChildren<EquipmentListUI>().ShowEquipmentItemList();
        // Refreshes the BlackSmithInfoUI attached to MakeItemUI, which may be a different instance
        // from this one.
        MyUtil.GetMainUI().GetComponentInChildren<MakeItemUI>().GetComponent<BlackSmithInfoUI>().ShowBlackSmithInfo();

        if (_CheckLevelUP) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "BlackSmithLevelUp_01");
            // A level-up clears the made-equipment list that BlackSmithLvUpInfo uses to mark items
            // as Done.
            UserMgr.Singleton._MyBlackSmith._MakeDoneEquipmentList.Clear();
            _LevelUpEffectObj.SetActive(false);
            _LevelUpEffectObj.SetActive(true);
			ActionAlarm.Singleton.SetActionAlarm(ActionAlarmType.BlackSmith, UserMgr.Singleton._MyBlackSmith._Level.ToString());
            MyAudioMgr.instance.PlaySound("Tada_01");

            Manager.Client.SendEventHit("BlackSmithInfo", UserMgr.Singleton._MyBlackSmith._Level + " Lv", string.Empty, 1, false);
        }
        else {
            MyAudioMgr.instance.PlaySound("BlackSmith_GetExp_01");
        }

        transform.FindChild("UI/InvenList").GetComponent<UIScrollView>().ResetPosition();
        _CheckLevelUP = false;
        _UniqueIDList.Clear();
        _SelectCount = 0;
        UserMgr.Singleton.SaveUserData();

        // Once the blacksmith reaches max level, this panel destroys itself because there is
        // nothing left to feed.
        if (UserMgr.Singleton._MyBlackSmith._Level >= MyUtil.GetBlackSmithMaxLv()) {
            Destroy(gameObject);
        }
    }

    void ShowBlackSmithInfo()
    {
        if (_ConfigDB == null) {
            _ConfigDB = MyUtil.GetConfigDB();
        }

        // At max level the bar is shown full and _MaxExp is not refreshed.
        if (UserMgr.Singleton._MyBlackSmith._Level >= MyUtil.GetBlackSmithMaxLv()) {
            _LvLabel.text = "Lv." + UserMgr.Singleton._MyBlackSmith._Level.ToString() + " (Max)";
            _CurrentExpLabel.text = "(Max)";
            _ExpProgressBar.value = 1;
            _ExpPercentLabel.text = "100%";
            return;
        }

        // Re-reads the threshold for the current level from the table, so _MaxExp always matches
        // _Level here.
        UserMgr.Singleton._MyBlackSmith._MaxExp = GetMaxExp(UserMgr.Singleton._MyBlackSmith._Level);

        _LvLabel.text = "Lv." + UserMgr.Singleton._MyBlackSmith._Level.ToString();
        int _CurrentMaxExp = UserMgr.Singleton._MyBlackSmith._CurrentMaxExp;
        int _MaxExp = UserMgr.Singleton._MyBlackSmith._MaxExp;
        _CurrentExpLabel.text = string.Format("({0}/{1})", _CurrentMaxExp.ToString("n0"), _MaxExp.ToString("n0"));
        _ExpProgressBar.value = (float)_CurrentMaxExp / (float)_MaxExp;
        // Truncating keeps the display below 100 until the bar is full: a value of 0.999 shows
        // "99%", and 250/1000 shows "25%".
        _ExpPercentLabel.text = (System.Math.Truncate(_ExpProgressBar.value * 100)).ToString("0") + "%";
    }

    int GetMaxExp(int Lv)
    {
        // The row key is built from the level, for example "BlackSmith_Lv3" for level 3.
        return G2U._BlackSmith_DB.GetRow("BlackSmith_Lv" + Lv)._Max_Exp;
    }

    int GetExpPoint(int UniqueID)
    {
        ItemData _Data = MyUtil.GetItemDataWithUniqueID(UniqueID);
        // The item's point value is cast to int, so any fraction is dropped.
        return (int)MyUtil.GetUniquePointWithItemData(_Data);
    }

    void ShowPreGetExpLabel()
    {
        int _TotalPoint = 0;
        for (int i = 0; i < _UniqueIDList.Count; i++) {
            _TotalPoint += GetExpPoint(_UniqueIDList[i]);
        }
        _PreGetExpLabel.text = "Exp +" + _TotalPoint.ToString("n0");

        // Preview total: with 800 of 1000 and 300 selected, the label reads (1,100/1,000) and the
        // bar value is 1.1.
        int _CurrentMaxExp = UserMgr.Singleton._MyBlackSmith._CurrentMaxExp + _TotalPoint;
        _PreExpProgressBar.value = (float)_CurrentMaxExp / (float)UserMgr.Singleton._MyBlackSmith._MaxExp;

        int _MaxExp = UserMgr.Singleton._MyBlackSmith._MaxExp;
        _CurrentExpLabel.text = string.Format("({0}/{1})", _CurrentMaxExp.ToString("n0"), _MaxExp.ToString("n0"));
    }

    void StartGetExp(int UniqueID)
    {
        // At max level the item is not consumed, because this returns before RemoveItem.
        if (UserMgr.Singleton._MyBlackSmith._Level >= MyUtil.GetBlackSmithMaxLv()) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "BlackSmithLevelUp_02");
            return;
        }

        _PreExpProgressBar.value = 0;

        int _Point = GetExpPoint(UniqueID);

        UserMgr.Singleton._MyBlackSmith._CurrentMaxExp += _Point;
        // Level-ups are checked after each item, so the max-level test on the next item sees the
        // new level.
        CheckBlackSmithLevelUp();

        UserMgr.Singleton.RemoveItem(UniqueID);
        MyUtil.CheckQuestCode(MyQuestCode.Get_BlackSmith_Exp_01);
    }

    /// <summary>
    /// Repeats while experience meets the threshold. For example, level 1 with max 100 and 250
    /// experience drops to 150 at level 2; if level 2's max is 150, it drops to 0 at level 3.
    /// </summary>
    void CheckBlackSmithLevelUp()
    {
        while (true) {
            if (UserMgr.Singleton._MyBlackSmith._CurrentMaxExp < UserMgr.Singleton._MyBlackSmith._MaxExp) {
                break;
            }

            UserMgr.Singleton._MyBlackSmith._CurrentMaxExp -= UserMgr.Singleton._MyBlackSmith._MaxExp;
            UserMgr.Singleton._MyBlackSmith._CurrentMaxExp = System.Math.Max(UserMgr.Singleton._MyBlackSmith._CurrentMaxExp, 0);

            int _Lv = UserMgr.Singleton._MyBlackSmith._Level;
            _Lv++;
            // Clamped so the level never exceeds the configured maximum.
            _Lv = System.Math.Min(_Lv, MyUtil.GetBlackSmithMaxLv());
            UserMgr.Singleton._MyBlackSmith._Level = _Lv;
            _CheckLevelUP = true;

            UserMgr.Singleton._MyBlackSmith._MaxExp = GetMaxExp(_Lv);
        }
    }
}
