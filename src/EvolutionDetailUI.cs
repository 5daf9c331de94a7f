/*
 * Shows the evolution recipe for one inventory item and performs the evolution. The recipe, made
 * of two required items and a coin cost, is looked up by a key built from the item's type and
 * level. SetUniqueID must be called first, because it fills the code and requirement fields that
 * StartEvolution relies on. If no recipe exists, this panel replaces itself with the evolution
 * list. On confirm, items and coins are checked and consumed, the source item is replaced by a
 * gacha result, and the result panel appears after the pot animation.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Google2u;

public class EvolutionDetailUI : MonoBehaviour
{
    public int _UniqueID;

    /// <summary>
    /// Built as "&lt;ItemType&gt;_Lv_&lt;Level&gt;", for example "Sword_Lv_3"; it keys both the
    /// recipe row and the gacha table.
    /// </summary>
    string _EvolutionCode;
    ItemData _ItemData;

    public GameObject _SelectItemPos;
    public GameObject _ResultItemPos;
    public GameObject _NeedItem;

    /// <summary>
    /// The requirements are held in anti-cheat obscured types, which keep the values masked in
    /// memory.
    /// </summary>
    ObscuredString _NeedItemCode_A;
    ObscuredInt _NeedItemCount_A;

    ObscuredString _NeedItemCode_B;
    ObscuredInt _NeedItemCount_B;

    public Animator _PotAni;
    public GameObject _UI_A;
    public GameObject _UI_B;

    public UILabel _CoinCostLabel;

    void Start()
    {
        _UI_A.SetActive(true);
        _UI_B.SetActive(false);
    }

    public void SetUniqueID(int UniqueID)
    {
        _UniqueID = UniqueID;
        _ItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID);

        // Stops here when there is no recipe, because SetEvolutionCode has already destroyed this
        // panel.
        if (!SetEvolutionCode()) {
            return;
        }

        ShowSelectItem();

        SetNeedItem();
        ShowNeedItemList();
        ShowCoinCost();
    }

    void ShowCoinCost()
    {
        _CoinCostLabel.text = G2U._Evolution_DB.GetRow(_EvolutionCode)._Coin_Cost.ToString("n0");
    }

    void SetNeedItem()
    {
        _NeedItemCode_A = G2U._Evolution_DB.GetRow(_EvolutionCode)._Need_Item_A_Code;
        _NeedItemCount_A = G2U._Evolution_DB.GetRow(_EvolutionCode)._Need_Item_A_Count;

        _NeedItemCode_B = G2U._Evolution_DB.GetRow(_EvolutionCode)._Need_Item_B_Code;
        _NeedItemCount_B = G2U._Evolution_DB.GetRow(_EvolutionCode)._Need_Item_B_Count;
    }

    bool SetEvolutionCode()
    {
        _EvolutionCode = _ItemData._ItemType.ToString() + "_Lv_" + _ItemData._Level;

        if (G2U._Evolution_DB.GetRow(_EvolutionCode) == null) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "No_Evol_03");
            DestroyUI();
            return false;
        }

        return true;
    }

    void ShowNeedItemList()
    {
        ShowNeedItemSlot(_NeedItemCode_A, _NeedItemCount_A, _NeedItem.transform.FindChild("A").gameObject);
        ShowNeedItemSlot(_NeedItemCode_B, _NeedItemCount_B, _NeedItem.transform.FindChild("B").gameObject);
    }

    void ShowNeedItemSlot(string ItemCode, int Count, GameObject Pos)
    {
        GameObject _Pos = Pos.transform.FindChild("Pos").gameObject;
        GameObject _InventoryItem = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _Pos);
        _InventoryItem.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, ItemCode);
        Pos.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetItemName(ItemCode);

        UILabel _ValueLabel = Pos.transform.FindChild("Value").GetComponent<UILabel>();
        int _OwnCount = MyUtil.GetItemCountFromInventory(ItemCode);
        _ValueLabel.text = string.Format("({0}/{1})", _OwnCount.ToString("n0"), Count.ToString("n0"));
        // The count turns red when the player owns fewer items than the recipe needs.
        if (_OwnCount < Count) {
            _ValueLabel.color = Color.red;
        }
    }

    void ShowSelectItem()
    {
        GameObject _InventoryItem = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _SelectItemPos);
        ItemIcon _ItemIcon = _InventoryItem.GetComponent<ItemIcon>();
        _ItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);
        _ItemIcon.HideBuffSprite();
        _ItemIcon.HideAdditivePassiveIcon();
        _ItemIcon.HideUnique();
        _ItemIcon.HideEnchantCount();
    }

    public void DestroyUI()
    {
        // Recreates the evolution list under the main UI before removing this panel.
        SimpleScript.MakeObjectWithParent("UI/BlackSmith/Evolution/EvolutionUI", MyUtil.GetMainUI());
        Destroy(gameObject);
    }

    public void Done()
    {
        Destroy(gameObject);
    }

    public void StartEvolution()
    {
        int _OwnCount_A = MyUtil.GetItemCountFromInventory(_NeedItemCode_A);
        // Both item checks run before SubCoin, so coins are not spent when items are short.
        if (_NeedItemCount_A > _OwnCount_A) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Evol_02");
            return;
        }

        int _OwnCount_B = MyUtil.GetItemCountFromInventory(_NeedItemCode_B);
        if (_NeedItemCount_B > _OwnCount_B) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Evol_02");
            return;
        }

        int _NeedCoin = G2U._Evolution_DB.GetRow(_EvolutionCode)._Coin_Cost;
        // When SubCoin returns false, nothing has been removed yet.
        if (!UserMgr.Singleton.SubCoin(_NeedCoin)) {
            return;
        }

        // Required items are removed only after the coins were deducted.
        UserMgr.Singleton.RemoveItem(_NeedItemCode_A, _NeedItemCount_A);
        UserMgr.Singleton.RemoveItem(_NeedItemCode_B, _NeedItemCount_B);

        StartCoroutine("StartEffect");
    }

    IEnumerator StartEffect()
    {
        _UI_A.SetActive(false);
        _PotAni.enabled = true;
        // The new item is created and saved at the start of the effect, and the result panel is
        // shown 7 seconds later.
        MakeNewItem();
        yield return new WaitForSeconds(7f);
        _UI_B.SetActive(true);
    }

    void MakeNewItem()
    {
        // The source item is unequipped and removed; evolution replaces it with a new item instead
        // of changing it.
        MyUtil.UnEquipItem(_UniqueID);
        UserMgr.Singleton.RemoveItem(_UniqueID);

        // One draw from the "Evol_" gacha table for this recipe; only the first result is used.
        string[] _ResultArr = MyUtil.RunMyGacha("Evol_" + _EvolutionCode, 1).ToArray();

        // The new item is built from the drawn code and a fresh value from the normal make range
        // only.
        ObscuredFloat _UniqueValue = MyUtil.GetMakeItemNormalRange();
        ItemData _NewItemData = MyUtil.MakeNewItemData(_ResultArr[0], _UniqueValue);

        GameObject _InventoryItem = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ResultItemPos);
        UserMgr.Singleton.AddItemToInventory(_NewItemData, 1);
        ItemIcon _ItemIcon = _InventoryItem.GetComponent<ItemIcon>();
        _ItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, _NewItemData);
        _ItemIcon.HideBuffSprite();
        _ItemIcon.HideAdditivePassiveIcon();
        _ItemIcon.HideUnique();

        _ResultItemPos.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetItemName(_NewItemData);

        // Saves after both the removal of the source item and the addition of the new one.
        UserMgr.Singleton.SaveUserData();
    }
}
