/*
 * Re-rolls an equipment item's passive data for a cash cost. SetUniqueID shows the item's detail
 * and its cost. TouchStartBtn takes the cash and starts StartRevalue, which plays a two-second
 * animation and draws one range. It then builds new passive data until the level range differs
 * from the old one, writes that data into the inventory item, refreshes the views and saves.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class RevalueDetailUI : MonoBehaviour {

    public int _UniqueID;

    ObscuredInt _CashCost;
    public UILabel _CashCostLabel;

    public GameObject _DetailUIPos;

    public GameObject _Ani;
    public GameObject _ChangeEffectUI;


    public void SetUniqueID(int UniqueID) {

        _UniqueID = UniqueID;

        ShowItemDetailUI();
        ShowCashCost();
    }

    void ShowItemDetailUI() {


        NGUITools.DestroyChildren(_DetailUIPos.transform);
        GameObject detailUI = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo", _DetailUIPos);
        detailUI.GetComponent<ItemDetailInfo>().SetItemData(MyUtil.GetItemDataWithUniqueID(_UniqueID));
    }

    void ShowCashCost()
    {
        // Costs are indexed by level minus one, so a level 1 item uses element 0 of _Revalue_Cost.
        _CashCost = MyUtil.GetConfigDB()._Revalue_Cost[MyUtil.GetItemDataWithUniqueID(_UniqueID)._Level - 1];
        _CashCostLabel.text = ((int)_CashCost).ToString("n0");
    }

    public void TouchStartBtn() {

        // The currency is taken before the animation starts; if it cannot be taken, or a re-roll
        // is still playing, nothing happens.
        if (_Ani.activeSelf || UserMgr.Singleton.SubCash(_CashCost) == false)
            return;

        StopCoroutine("StartRevalue");
        StartCoroutine("StartRevalue");
    }

    IEnumerator StartRevalue() {

        _Ani.SetActive(true);
        yield return new WaitForSeconds(2f);
        _Ani.SetActive(false);

        // The gacha is drawn only once; each pass of the loop below converts this same range
        // string again.
        string _RangeStr = MyUtil.RunMyGacha("Revalue_01", 1)[0];
        
        ObscuredFloat _BeforeLevelRange = MyUtil.GetLevelRangeWithItemData(MyUtil.GetItemDataWithUniqueID(_UniqueID));
        ItemData _ResultItem = null;

        
        ObscuredFloat _ResultLevelRange = 0;

        while (true) {

            ObscuredFloat value = SimpleScript.RangeConvertToValue(_RangeStr) * 0.01f;
            _ResultItem = MyUtil.MakeNewItemData(MyUtil.GetItemDataWithUniqueID(_UniqueID)._ItemCode
                , value);

            ObscuredFloat resultLvRange = MyUtil.GetLevelRangeWithItemData(_ResultItem);
            _ResultLevelRange = resultLvRange;

            // Ranges are compared after multiplying by 100 and truncating. For example, 0.456 and
            // 0.451 both give 45 and count as equal, so the loop tries again.
            if ((int)((float)_BeforeLevelRange * 100) != (int)((float)resultLvRange * 100))
                break;
        }

        SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01" , MyUtil.GetMainUI());

        ItemData _ItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID);

        // Only _PassiveData is taken from the new item; the stored item keeps its other fields and
        // has its enchant reapplied with its own _EnchantCount.
        _ItemData._PassiveData = _ResultItem._PassiveData;

        _ItemData = MyUtil.OverwriteEquipmentEnchant(_ItemData, _ItemData._EnchantCount);
        MyUtil.OverwriteInventoryItem(_UniqueID, _ItemData);

        // The effect is toggled off and then on so that it is re-enabled even when it is already
        // active.
        _ChangeEffectUI.SetActive(false);
        _ChangeEffectUI.SetActive(true);



        ShowCashCost();
        ShowItemDetailUI();
        MyUtil.GetMainUI().GetComponentInChildren<EquipmentListUI>().ShowEquipmentItemList();

        MyAudioMgr.instance.PlaySound("Lightning");
        // The alarm text is the item code, then "@", then the range times 100 rounded by
        // ToString("0"); a range of 0.456 gives "46".
        ActionAlarm.Singleton.SetActionAlarm(ActionAlarmType.Revalue , _ItemData._ItemCode + "@" + ((float)(_ResultLevelRange * 100)).ToString("0"));

        UserMgr.Singleton.SaveUserData();
    }
}
