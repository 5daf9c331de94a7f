/*
 * Runs the sell popup for one inventory item. After creation, SetUniqueID must be called to load
 * the item, use its owned count as the maximum, read its sell price and show them. Plus and minus
 * keep the count between 1 and the owned count, and press-and-hold repeat is driven by coroutines.
 * SellItem removes the items, pays the coins, refreshes the inventory screen and closes the popup.
 */
using UnityEngine;
using System.Collections;

public class SellUI : MonoBehaviour
{
    private int _UniqueID;
    private ItemData _ItemData;
    public GameObject _SellItemSlot;
    public UILabel[] _SellItemCountLabel;
    public UILabel _GetCoinLabel;

    /// <summary>
    /// Sell price per unit, read from the item table row for the item's code.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemPrice;
    /// <summary>
    /// Starts at 1 and stays between 1 and _MaxItemCount.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SellCount = 1;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _MaxItemCount;
    public UILabel _MaxItemCountLabel;
    /// <summary>
    /// Repeat delay in seconds for held buttons. SpeedUP lowers it to 0.01, and BtnRelease restores
    /// 0.08.
    /// </summary>
    private float _Speed = 0.08f;

    void Start()
    {

    }

    public void SetUniqueID(int UniqueID)
    {
        _UniqueID = UniqueID;
        _ItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID);
        // Reset to 1 on each call, so a reused popup starts a fresh count.
        _SellCount = 1;

        SetMaxItemCount();

        ShowSellItem();
        SetItemPrice();
        ShowInfo();
    }

    /// <summary>
    /// 최대 아이템 개수 세팅
    /// </summary>
    private void SetMaxItemCount()
    {
        InventoryData Item = MyUtil.GetInventoryDataWithUniqueID(_UniqueID);

        _MaxItemCount = Item._Count;
        _MaxItemCountLabel.text = _MaxItemCount.ToString("n0");
    }

    private void ShowSellItem()
    {
        GameObject ItemSlot = _SellItemSlot.transform.FindChild("Slot").gameObject;
        NGUITools.DestroyChildren(ItemSlot.transform);
        GameObject Icon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", ItemSlot);
        Icon.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);

        UILabel ItemName = _SellItemSlot.transform.FindChild("Name").GetComponent<UILabel>();
        ItemName.text = MyUtil.GetItemName(_ItemData);
    }


    #region -- 숫자 조절 버튼

    public void BtnRelease(GameObject sender)
    {
        // Coroutines started by name are stopped by the same name, so releasing ends the repeat
        // and restores the slow delay.
        StopCoroutine("SpeedUP");
        _Speed = 0.08f;
        StopCoroutine("AutoPlus");
        StopCoroutine("AutoMinus");
    }

    public void BtnPress(GameObject sender)
    {
        // Any sender not named "PlusBtn" counts down.
        if (sender.name.Equals("PlusBtn"))
        {
            StartCoroutine("AutoPlus");
        }
        else
        {
            StartCoroutine("AutoMinus");
        }
    }

    /// <summary>
    /// 자동 숫자 조절
    /// </summary>
    /// <returns></returns>
    private IEnumerator AutoMinus()
    {
        // While held: after 0.5 s, one step every 0.08 s; after a further 2 s, one step every 0.01
        // s until release.
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("SpeedUP");

        while (true)
        {
            MinusCount();
            yield return new WaitForSeconds(_Speed);
        }
    }

    private IEnumerator AutoPlus()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("SpeedUP");

        while (true)
        {
            PlusCount();
            yield return new WaitForSeconds(_Speed);
        }
    }

    private IEnumerator SpeedUP()
    {
        yield return new WaitForSeconds(2.0f);
        _Speed = 0.01f;
    }

    #endregion

    /// <summary>
    /// 실제 판매 로직
    /// </summary>
    public void SellItem()
    {
        UserMgr.Singleton.RemoveItem(_UniqueID, _SellCount);
        // Coins paid are count times unit price; for example, 3 items at 50 give 150.
        UserMgr.Singleton.AddCoin(_SellCount * _ItemPrice);

        // The quest is advanced once per unit sold.
        for (int i = 0; i < _SellCount; i++)
        {
            MyUtil.CheckQuestCode(MyQuestCode.Item_Sell_01);
        }

        // Refreshes the inventory screen before this popup is destroyed.
        MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().ReloadItemInfo();
        Destroy(this.gameObject);
        MyUtil.ShowAlertWithLocalizeKey("Sell_Done");
    }

    private void SetItemPrice()
    {
        _ItemPrice = G2U._Item_DB.GetRow(_ItemData._ItemCode)._SellPrice;
    }

    #region -- 판매 갯수 조절

    public void PlusCount()
    {
        int MaxCount = _MaxItemCount;

        _SellCount++;
        // Clamped to the owned count; for example, at 5 of 5 another press stays at 5.
        _SellCount = Mathf.Min(_SellCount, MaxCount);
        ShowInfo();
    }

    public void MinusCount()
    {
        _SellCount--;
        // Never goes below 1.
        _SellCount = Mathf.Max(_SellCount, 1);
        ShowInfo();
    }

    private void ShowInfo()
    {
        // Both labels show the count, and the coin label shows price times count.
        _SellItemCountLabel[0].text = _SellCount.ToString("n0");
        _SellItemCountLabel[1].text = _SellCount.ToString("n0");
        _GetCoinLabel.text = (_ItemPrice * _SellCount).ToString("n0");
    }

    #endregion
}
