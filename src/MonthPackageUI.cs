/*
 * Grants the daily rewards of monthly packages, which are stored as comma-separated event codes,
 * and shows each reward as a slot. Field 1 of a code is the next claim date, field 2 the end date,
 * and fields from 3 on are rewards written as Item(count). On Start, each claimable code is paid
 * out and its claim date moved to tomorrow and written back. Codes at or past their end date are
 * then removed, and user data is saved.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonthPackageUI : MonoBehaviour{

    public GameObject _Grid;
    public UILabel _LateDateLabel;

    bool _GetItem = false;
    /// <summary>
    /// Lets only the first package paid out set the remaining-days label.
    /// </summary>
    bool _SetLateDate = false;

    public GameObject _NoPackage;

    // Use this for initialization
    void Start () {
        CheckMonthPackage();
    }

    /// <summary>
    /// Pays out and shows the given code directly. It skips the date check, the claim-date rewrite
    /// and the save that CheckMonthPackage does.
    /// </summary>
    public void CustomMonthPackage(string Code)
    {
        GetReward(Code);
        ShowLateDate(Code);
    }

    void CheckMonthPackage()
    {
        ArrayList monthPackageCodeList = new ArrayList();
        for (int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
        {
            string _Code = UserMgr.Singleton._EventCodeList[i];

            if(SimpleScript.FindString(_Code, "month_package"))
            {
                // Codes whose claim date is still in the future are skipped.
                if (!CheckGetDate(_Code))
                {
                    continue;
                }

                monthPackageCodeList.Add(_Code);
                GetReward(_Code);
                ShowLateDate(_Code);
                string _ChangedCode = ChangeGetDate(_Code);
                // The rewritten code replaces the original in both lists. CheckDateRemoveCode
                // removes by exact string match, so it must see the code as it is now stored.
                UserMgr.Singleton._EventCodeList[i] = _ChangedCode;
                monthPackageCodeList[monthPackageCodeList.Count - 1] = _ChangedCode;
                
            }
        }


        // The placeholder appears only when nothing was claimable this time, even if unexpired
        // packages exist.
        if (monthPackageCodeList.Count == 0)
        {
            _NoPackage.SetActive(true);
            _LateDateLabel.text = "--";
        }

        for(int i =0; i < monthPackageCodeList.Count; i++)
        {
            CheckDateRemoveCode((string)monthPackageCodeList[i]);
        }
        UserMgr.Singleton.SaveUserData();
    }

    bool CheckGetDate(string MonthPackageCode)
    {
        string[] _DateStrArr = MonthPackageCode.Split(',');
        System.DateTime _GetDate = System.DateTime.Parse(_DateStrArr[1]);

        // Only dates are compared, so a code becomes claimable from the start of its stored day.
        if (MyServerTime._CurrentTime.Date < _GetDate.Date)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    string ChangeGetDate(string MonthPackageCode)
    {
        string[] _DateStrArr = MonthPackageCode.Split(',');
        // Tomorrow is written in the current culture's short date format, which DateTime.Parse
        // reads back in CheckGetDate.
        string _Tomorrow = MyServerTime._CurrentTime.AddDays(1).ToShortDateString();
        _DateStrArr[1] = _Tomorrow;
        string _ResultCode = string.Empty;
        for(int i = 0; i < _DateStrArr.Length; i++)
        {
            // Rejoining builds ",a,b,c"; the leading comma is dropped afterwards.
            _ResultCode += "," + _DateStrArr[i];
        }
        _ResultCode = _ResultCode.Remove(0, 1);
        return _ResultCode;
    }

    void ShowLateDate(string MonthPackageCode)
    {
        if (!_SetLateDate)
        {
            string[] _DateStrArr = MonthPackageCode.Split(',');

            System.DateTime _LateDate = System.DateTime.Parse(_DateStrArr[2]);
            // Days truncates to whole days, so 2 days and 20 hours left shows 2.
            int _GapDayCount = _LateDate.Subtract(MyServerTime._CurrentTime).Days;
            _LateDateLabel.text = MyUtil.GetLocalizeTextWithKey("MonthPackage_01", _GapDayCount.ToString());

            _SetLateDate = true;
        }
    }

    void CheckDateRemoveCode(string MonthPackageCode)
    {
        string[] _DateStrArr = MonthPackageCode.Split(',');
        System.DateTime _LateDate = System.DateTime.Parse(_DateStrArr[2]);
        // A claim on or after the end date removes the code.
        if(MyServerTime._CurrentTime.Date >= _LateDate.Date)
        {
            UserMgr.Singleton._EventCodeList.Remove(MonthPackageCode);
        }
    }

    void GetReward(string MonthPackageCode)
    {
        string[] _RewardArr = MonthPackageCode.Split(',');

        for(int i = 3, count = _RewardArr.Length; i < count; i++)
        {
            // For example, "Cash(100)" loses its ")" and splits on "(" into "Cash" and "100".
            string _RewardStr = _RewardArr[i].Replace(")", string.Empty);
            string[] _RewardStrArr = _RewardStr.Split('(');
            MakeSlot(_RewardStrArr[0], int.Parse(_RewardStrArr[1]));
        }
    }

    void MakeSlot(string ItemCode, int Count)
    {
        _GetItem = true;
        // Cash and coin are credited directly. Any other code is treated as an item code and
        // passed to AddItemToMessage.
        if (ItemCode.Equals("Cash"))
        {
            GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/MonthPackageSlot", _Grid);
            _Slot.transform.FindChild("Cash").gameObject.SetActive(true);
            _Slot.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("루비");
            _Slot.transform.FindChild("Count").GetComponent<UILabel>().text = Count.ToString("n0");
            UserMgr.Singleton.AddCash(Count);
        }
        else if (ItemCode.Equals("Coin"))
        {
            GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/MonthPackageSlot", _Grid);
            _Slot.transform.FindChild("Coin").gameObject.SetActive(true);
            _Slot.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("돈 (Gold)"); ;
            _Slot.transform.FindChild("Count").GetComponent<UILabel>().text = Count.ToString("n0");
            UserMgr.Singleton.AddCoin(Count);
        }
        else
        {
            GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/MonthPackageSlot", _Grid);
            _Slot.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetItemName(ItemCode);
            _Slot.transform.FindChild("Count").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("value개", Count.ToString("n0"));

            GameObject _ItemIconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _Slot.transform.FindChild("Icon").gameObject);
            ItemIcon _ItemIcon = _ItemIconObj.GetComponent<ItemIcon>();
            _ItemIcon.SetItemIconWithItemCode(MyItemIconType.Sprite, ItemCode);

            UserMgr.Singleton.AddItemToMessage(ItemCode, Count);
        }
    }

    public void TouchDestroyUI()
    {
        Destroy(this.gameObject);
    }
}
