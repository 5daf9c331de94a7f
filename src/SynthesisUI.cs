/*
 * Merges two crystals of the same level into a new item. Crystals from the inventory are listed by
 * unique point. TouchItem selects one, and TouchSelectItemBtn moves it out of the inventory into
 * the first empty slot of _EquipItemCode. With both slots filled, the start panel shows the merge
 * price. StartSynthesis spends the coins, and StartSynthesisEvent animates, draws the result from
 * that level's Crystal_Merge gacha, adds it, clears the slots and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SynthesisUI : MonoBehaviour {

    /// <summary>
    /// This slot state is shared by every method. string.Empty marks an empty slot, and the code
    /// reads indices 0 and 1 directly, so two entries are expected.
    /// </summary>
    public string[] _EquipItemCode = new string[] { string.Empty , string.Empty};
    /// <summary>
    /// This is -1 after ResetSelectItem; otherwise it is set from the touched slot's ItemIcon.
    /// </summary>
    int _SelectUniqueID;
    ItemData _SelectItemData;

    public GameObject _DetailUI;
    public GameObject _InfoLabel;

    public GameObject _ShadowList;
    public GameObject _ItemList;
    GameObject _ItemDetailInfo;

    public GameObject _SelectItemBtn;

    public GameObject _NoItemInfo;

    public GameObject _SelectItemSprite;
    public GameObject[] _EquipItemSlot;
    public GameObject[] _HereItemObj;
    public GameObject _EquipItemEffect;

    public GameObject _ItemSelectBtn;

    public Animator _PipeAnimator;

    public GameObject _UI;

    public GameObject _LockObj;
    public GameObject _GoodObj;

    public GameObject _ResultUI;
    public GameObject _StartUI;

    private void Awake()
    {
        // The single detail panel is created once here and reused; it stays hidden until an item
        // is touched.
        _ItemDetailInfo = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo", _DetailUI.transform.FindChild("Pos").gameObject);
        _ItemDetailInfo.SetActive(false);

        _InfoLabel.SetActive(true);
        _ItemSelectBtn.SetActive(true);
    }

    // Use this for initialization
    void Start ()
    {
        ShowEquipmentWithCrystalItemList();
    }

    void ShowEquipmentWithCrystalItemList()
    {
        NGUITools.DestroyChildren(_ItemList.transform);
        NGUITools.DestroyChildren(_ShadowList.transform);

        // Each crystal gets an item slot and a matching shadow slot, so both grids hold the same
        // count.
        int max = UserMgr.Singleton._Inventory.Count;

        bool isNoItem = true;
        for (int i = 0; i < max; i++)
        {
            InventoryData obj = UserMgr.Singleton._Inventory[i];
            MyItemType type = obj._ItemData._ItemType;

            if (type == MyItemType.Crystal)
            {
                isNoItem = false;
                GameObject slot = SimpleScript.MakeObjectWithParent("UI/BlackSmith/ItemSlot", _ItemList);

                EventDelegate TouchItemDelegate = new EventDelegate(this, "TouchItem");
                TouchItemDelegate.parameters[0] = SimpleScript.MakeNguiParameter(slot, typeof(GameObject));
                EventDelegate.Add(slot.GetComponent<UIButton>().onClick, TouchItemDelegate);

                GameObject itemIcon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", slot);
                ItemIcon itemIconScript = itemIcon.GetComponent<ItemIcon>();

                itemIconScript.SetUniqueID(obj._UniqueId);
                itemIconScript.SetItemIconWithItemData(MyItemIconType.SpriteWithCount, obj._ItemData, obj._Count);

                SimpleScript.MakeObjectWithParent("UI/BlackSmith/ShadowSlot", _ShadowList);
            }
        }

        // Nothing in this class shows _NoItemInfo again, so once crystals have been listed it
        // stays hidden even if none remain.
        if (isNoItem == false)
            _NoItemInfo.SetActive(false);

        // Sorting sets the sibling indices before Reposition lays out the grids.
        ItemSortUniquePoint();

        _ItemList.GetComponent<UIGrid>().Reposition();
        _ShadowList.GetComponent<UIGrid>().Reposition();
    }

    void ItemSortUniquePoint() {

        List<GameObject> _ObjList = new List<GameObject>();

        for (int i = 0; i < _ItemList.transform.childCount; i++)
        {
            _ObjList.Add(_ItemList.transform.GetChild(i).gameObject);
        }

        // Sorts in descending order of unique point, so points 8 and 5 put the 8 first. Ties
        // return 0, and List.Sort is not stable, so tied items may swap between rebuilds.
        _ObjList.Sort((A, B) => {

            ItemData aItem = A.GetComponentInChildren<ItemIcon>()._ItemData;
            float aPoint = MyUtil.GetUniquePointWithItemData(aItem);

            ItemData bItem = B.GetComponentInChildren<ItemIcon>()._ItemData;
            float bPoint = MyUtil.GetUniquePointWithItemData(bItem);

            if (aPoint > bPoint)
            {
                return -1;
            }
            else if (aPoint < bPoint)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        });

        for (int i = 0; i < _ObjList.Count; i++)
        {
            _ObjList[i].transform.SetSiblingIndex(i);
        }
    }

    public void TouchItem(GameObject sender)
    {
        _SelectItemBtn.GetComponent<UISprite>().alpha = 1;
        _SelectItemBtn.GetComponent<UIButton>().enabled = true;

        _SelectItemSprite.SetActive(true);
        _SelectItemSprite.transform.position = sender.transform.position;

        // Both the item data and the unique ID come from the touched slot's ItemIcon; the unique
        // ID is what gets removed from the inventory later.
        _SelectItemData = sender.GetComponentInChildren<ItemIcon>()._ItemData;
        _SelectUniqueID = sender.GetComponentInChildren<ItemIcon>()._UniqueID;
        _ItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(_SelectItemData);

        _ItemDetailInfo.SetActive(true);
        _InfoLabel.SetActive(false);
    }

    public void TouchSelectItemBtn()
    {

        if (_SelectItemData == null)
            return;

        // Once either slot is filled, the next crystal must share its level.
        string equippedCode = _EquipItemCode[0] != string.Empty ? _EquipItemCode[0] : _EquipItemCode[1];
        if (equippedCode != string.Empty) {

            int lv1 = GetCrystalLv(equippedCode);
            int lv2 = GetCrystalLv(_SelectItemData._ItemCode);

            if (lv1 != lv2) {
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Synthesis_Err_01");
                return;
            }
        }

        for (int i = 0; i < _EquipItemCode.Length; i++)
        {
            // The first empty slot takes the item, and the break stops the loop there; when both
            // slots are full, nothing is placed or removed.
            if (_EquipItemCode[i] == string.Empty)
            {
                _EquipItemCode[i] = _SelectItemData._ItemCode;

                ItemData selectItem = MyUtil.GetItemDataWithUniqueID(_SelectUniqueID);
                GameObject item = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _EquipItemSlot[i]);
                ItemIcon ItemIconScript = item.GetComponent<ItemIcon>();
                _HereItemObj[i].SetActive(false);
                ItemIconScript.SetItemIconWithItemData(MyItemIconType.Sprite, selectItem);

                ItemIconScript.HideBuffSprite();
                ItemIconScript.HideAdditivePassiveIcon();
                ItemIconScript.HideUnique();

                _EquipItemEffect.SetActive(false);
                _EquipItemEffect.SetActive(true);
                _EquipItemEffect.transform.position = _EquipItemSlot[i].transform.position;

                // The item leaves the inventory here, and ResetSelectItem clears the selection so
                // the same item cannot be placed twice.
                UserMgr.Singleton.RemoveItem(_SelectUniqueID);
                ResetSelectItem();
                break;
            }
        }

        if (_EquipItemCode[0] != string.Empty && _EquipItemCode[1] != string.Empty) {

            _StartUI.SetActive(true);

            _StartUI.transform.FindChild("UI/Cost").GetComponent<UILabel>().text = GetSynthesisCost().ToString("n0");


        }

        ShowEquipmentWithCrystalItemList();

        MyAudioMgr.instance.PlaySound("Equip_Item_01");
    }

    /// <summary>
    /// The price is the _MergePrice of the first slot's Item_DB row, or 0 when that slot is empty
    /// or has no row.
    /// </summary>
    int GetSynthesisCost() {

        if (_EquipItemCode[0] == string.Empty)
            return 0;

        if (G2U._Item_DB.GetRow(_EquipItemCode[0]) == null)
            return 0;
        
        else {
            return G2U._Item_DB.GetRow(_EquipItemCode[0])._MergePrice;
        }
    }

    public void ResetSelectItem ()
    {
        _SelectUniqueID = -1;
        _SelectItemSprite.SetActive(false);
        _SelectItemData = null;
        _SelectItemBtn.GetComponent<UIButton>().enabled = false;
        _SelectItemBtn.GetComponent<UISprite>().alpha = 0.2f;

        _ItemDetailInfo.SetActive(false);
        _InfoLabel.SetActive(true);
    }

    public void TouchPipeSlot(GameObject sender)
    {
        UnEquipCrystal(int.Parse(sender.name));
    }

    /// <summary>
    /// The crystal goes back to the inventory by item code with a count of 1, and the slot icon is
    /// destroyed; the list is rebuilt so that it shows the returned item.
    /// </summary>
    void UnEquipCrystal(int Index) {

        UserMgr.Singleton.AddItemToInventory(_EquipItemCode[Index], 1);

        NGUITools.DestroyChildren(_EquipItemSlot[Index].transform);

        _EquipItemCode[Index] = string.Empty;
        _HereItemObj[Index].SetActive(true);

        _ItemSelectBtn.SetActive(true);

        ShowEquipmentWithCrystalItemList();
        ResetSelectItem();
    }

    /// <summary>
    /// Cancelling the start panel returns both slotted crystals.
    /// </summary>
    public void HideStartUI() {

        UnEquipCrystal(0);
        UnEquipCrystal(1);

        _StartUI.SetActive(false);
    }

    public void StartSynthesis() {

        // Coins are taken before the animation starts; if they cannot be taken, nothing happens.
        if (UserMgr.Singleton.SubCoin(GetSynthesisCost()) == false)
            return;

        StartCoroutine("StartSynthesisEvent");
    }

    int GetCrystalLv(string ItemCode) {
        // The level is the number after the first underscore, modulo 10, so a code of the form
        // X_123 gives 3; a code without that number makes the index or int.Parse throw.
        return int.Parse(ItemCode.Split('_')[1]) % 10;
    }

    IEnumerator StartSynthesisEvent() {

        _StartUI.SetActive(false);

        _LockObj.GetComponent<UIButton>().enabled = false;
        _UI.SetActive(false);
        _PipeAnimator.Play("Start");

        yield return new WaitForSeconds(3.5f);

        // The level is read from slot 0 before the slots are cleared below; level 3 builds the key
        // "Crystal_Merge_03".
        int _ItemLv = GetCrystalLv(_EquipItemCode[0]);

        string _BaseCode = "Crystal_Merge_" + _ItemLv.ToString("00");

        // One draw is made from the gacha lists for that key, and its single code becomes the
        // result item.
        List<string> _ResultList = SimpleScript.MyGachaSystem(MyUtil.GetGachaItemCodeList(_BaseCode)
            , MyUtil.GetGachaItemProbabilityList(_BaseCode)
            , 1);

        ItemIcon _ItemIcon = SimpleScript.MakeObjectWithParent("Item/ItemIcon" , _GoodObj).GetComponent<ItemIcon>();

        ItemData _ItemData = MyUtil.MakeNewItemData(_ResultList[0]);

        _ItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);

        UserMgr.Singleton.AddItemToInventory(_ItemData, 1);

        _GoodObj.SetActive(true);

        // Clearing the codes marks both crystals as used up, so DestroyUI will not return them.
        _EquipItemCode[0] = string.Empty;
        _EquipItemCode[1] = string.Empty;

        ShowResultUI(_ResultList[0]);
        UserMgr.Singleton.SaveUserData();
    }

    void ShowResultUI(string ResultItemCode) {
        _ResultUI.SetActive(true);

        UILabel _Label = _ResultUI.transform.FindChild("ItemName").GetComponent<UILabel>();

        _Label.text = MyUtil.GetItemName(ResultItemCode);
    }

    /// <summary>
    /// Returns any crystal still sitting in a slot before the panel is destroyed, so closing the
    /// panel loses none.
    /// </summary>
    public void DestroyUI() {

        for (int i = 0; i < _EquipItemCode.Length; i++)
        {
            if (_EquipItemCode[i].Equals(string.Empty) == false) {
                UserMgr.Singleton.AddItemToInventory(_EquipItemCode[i], 1);
            }
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Rebuilds the panel by spawning a fresh SynthesisUI under the main UI. Slotted codes are not
    /// returned here; after StartSynthesisEvent both slots are already empty.
    /// </summary>
    public void ResetUI() {

        SimpleScript.MakeObjectWithParent("UI/BlackSmith/Synthesis/SynthesisUI", MyUtil.GetMainUI());
        Destroy(gameObject);
    }
}
