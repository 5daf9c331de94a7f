/*
 * Runs the inventory screen: it builds one slot per inventory entry under the item grid, lets the
 * player pick a slot to show its details and the action buttons that fit its item type, and
 * reorders or greys slots for the chosen sort tab. Start builds everything once. Later enables and
 * ReloadItemList rebuild only when the live inventory no longer matches the snapshot kept in
 * _SaveInventory. A batch-destroy mode collects marked slots in _BatchDestroyList and hands their
 * IDs to a separate popup. StartSort and SetActionBtn both refuse to act while _DestroyMode is
 * set, so the order of flag changes in SetDestroyMode matters.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyInventoryUI : MyClass
{
    /// <summary>
    /// Parent of the sort-tab buttons. Each child is named after the sort code it selects, because
    /// SetTitleBtn looks the tab up by that code.
    /// </summary>
    public GameObject _TitleBtn;
    /// <summary>
    /// Overlay that SetTitleBtn moves onto the position of the active tab.
    /// </summary>
    public Transform _BlockTitleBtn;

    /// <summary>
    /// Grid of numbered background slots, one per unlocked inventory slot, plus an unlock tile
    /// while the count is below the configured maximum.
    /// </summary>
    public GameObject _ItemShadow; //인벤토리 Slot들
    /// <summary>
    /// Grid holding one slot per inventory entry. Each slot carries a UIButton, an ItemIcon child
    /// and a "V" child used as the batch-destroy check mark.
    /// </summary>
    public GameObject _ItemList;
    public GameObject _SelectIconSprite;

    /// <summary>
    /// Indexed by role as the inline comments show, from 0 to 9. Every layout method writes all
    /// ten, so the array needs at least ten entries.
    /// </summary>
    public GameObject[] _ActionBtn;

    public GameObject _DetailUI;
    public GameObject _NonDetailUI;
    /// <summary>
    /// Created in Awake under the detail panel and refilled by ShowDetailUI on each selection.
    /// </summary>
    private GameObject _ItemDetailInfo;

    private GameObject _SortBtn;
    private UIScrollView _ListScrollView;
    /// <summary>
    /// Child count of _ItemList, captured by StartSort. ItemSortHalfHide uses it to send greyed
    /// slots to the last position.
    /// </summary>
    private int ItemListCount;

    /// <summary>
    /// Holds slot objects, not icons, that are marked for batch destruction. TouchItem toggles
    /// membership, and StartBatchDestroyItem turns the slots into unique IDs.
    /// </summary>
    public List<GameObject> _BatchDestroyList = new List<GameObject>();

    /// <summary>
    /// Unique ID of the last touched item, passed to the buff popup.
    /// </summary>
    public int _SelectUniqueID;

    [HideInInspector]
    public GameObject _SelectItemIcon;

    /// <summary>
    /// Last sort tab chosen. StartSort resolves the code "Current" to this value.
    /// </summary>
    private string _CurrentSortCode = string.Empty;
    public GameObject _EquipEffect;
    public GameObject _DestroyModeSprite;

    /// <summary>
    /// While true, StartSort shows an alert and returns, and SetActionBtn leaves buttons untouched.
    /// </summary>
    public bool _DestroyMode;
    /// <summary>
    /// Null when every slot is already unlocked, because MakeItemSlot creates it only below the
    /// configured maximum. It is hidden during batch-destroy mode.
    /// </summary>
    private GameObject _UnlockSlotObj;

    /// <summary>
    /// Set at the end of Start so that OnEnable skips its refresh on the first enable, which runs
    /// before Start has built any slots.
    /// </summary>
    private bool _On;

    private void Awake()
    {
        // _transform comes from the MyClass base. The sort buttons live under "UI/Btn" and the
        // scroll view under "UI/List".
        _SortBtn = _transform.FindChild("UI/Btn").gameObject;
        _ListScrollView = this.transform.FindChild("UI/List").GetComponent<UIScrollView>();

        GameObject DetailUIPos = _DetailUI.transform.FindChild("DetailUIPos").gameObject;
        // The detail info panel is created once here and reused. The detail area starts hidden
        // until an item is touched.
        _ItemDetailInfo = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo", DetailUIPos);
        _DetailUI.SetActive(false);
    }

    protected void OnEnable()
    {
        // On later enables the slots are rebuilt only if the inventory changed while the screen
        // was hidden, but the sort always resets to "All".
        if (_On)
        {
            if (!CheckSameInventoryData())
            {
                ShowAllItem();
            }

            StartSort("All");
        }
    }

    /// <summary>
    /// 저장한 인벤토리와 현재 인벤토리가 같은지 체크합니다.
    /// </summary>
    /// <returns>같으면 true, 다르면 false</returns>
    private bool CheckSameInventoryData()
    {
        //인벤토리 갯수가 다를 경우
        if (_SaveInventory.Count != UserMgr.Singleton._Inventory.Count)
        {
            return false;
        }

        // Entries are compared by position, so the same items in a different order count as a
        // change. An entry is unchanged only if its unique ID, count and enchant count all match.
        // Example: snapshot [A×3, B×1] against live [A×2, B×1] fails at index 0 on count.
        for (int i = 0; i < _SaveInventory.Count; i++)
        {
            //아이템 데이터가 다를 경우
            if (_SaveInventory[i]._UniqueId != UserMgr.Singleton._Inventory[i]._UniqueId)
            {
                return false;
            }

            //아이템 개수가 다를 경우
            if (_SaveInventory[i]._Count != UserMgr.Singleton._Inventory[i]._Count)
            {
                return false;
            }

            if (_SaveInventory[i]._ItemData._EnchantCount != UserMgr.Singleton._Inventory[i]._ItemData._EnchantCount)
            {
                return false;
            }
        }

        // Same length, and every position matched.
        return true;
    }

    void Start()
    {
        // The order matters: the slot grid and item slots must exist before the first sort, and
        // _On is raised last so OnEnable leaves the first enable alone.
        MakeItemSlot();
        ShowAllItem();
        StartSort("All");
        _On = true;
    }

    protected void OnDisable()
    {
        // Leaving the screen while in batch-destroy mode cancels the mode and clears its marks.
        if (_DestroyMode)
        {
            SetDestroyMode(false);
        }
    }

    public void ReloadItemList()
    {
        // Rebuilds only when the snapshot differs, then re-applies the tab the player last chose
        // instead of jumping back to "All".
        if (!CheckSameInventoryData())
        {
            ShowAllItem();
            StartSort("Current");
        }
    }

    /// <summary>
    /// 아이템 리스트를 다시 그림
    /// </summary>
    public void ReloadItemInfo()
    {
        ResetSelectIcon();

        // Unlike ShowAllItem, this keeps the existing slots. A slot whose item ID is gone from the
        // inventory is deactivated, and the rest refresh their data and equip marker. Each check
        // scans the whole inventory, so the cost grows with slots times entries.
        int Count = _ItemList.transform.childCount;

        for (int i = 0; i < Count; i++)
        {
            bool Delete = true;
            GameObject CurrentItemSlot = _ItemList.transform.GetChild(i).gameObject;
            ItemIcon CurrentItemIcon = CurrentItemSlot.GetComponentInChildren<ItemIcon>();

            int CurrentID = CurrentItemIcon._UniqueID;

            //인벤에 아이템이 있으면 리스트를 냅둔다
            for (int j = 0; j < UserMgr.Singleton._Inventory.Count; j++)
            {
                if (CurrentID == UserMgr.Singleton._Inventory[j]._UniqueId)
                {
                    Delete = false;
                    break;
                }
            }

            if (Delete)
            {
                CurrentItemSlot.SetActive(false);
            }
            else
            {
                CurrentItemIcon.ReloadItemData();
                CurrentItemIcon.CheckEquip();
            }
        }

        // Repositions after the deactivations, then re-snapshots so the next
        // CheckSameInventoryData treats this state as current.
        _ItemList.GetComponent<UIGrid>().Reposition();

        SaveInventoryList();
    }

    private void ResetSelectIcon()
    {
        // Clearing the selection hides the highlight and the detail panel and returns the buttons
        // to their idle layout.
        _SelectItemIcon = null;
        _SelectIconSprite.SetActive(false);
        _DetailUI.SetActive(false);
        _NonDetailUI.SetActive(true);
        ResetActionBtn();
    }

    public void ShowBookUI()
    {
        // Opens the equipment book on the main UI root.
        SimpleScript.MakeObjectWithParent("UI/Lobby/EquipmentBookUI", MyUtil.GetMainUI());
    }

    /// <summary>
    /// 한꺼번에 파괴하기 모드
    /// </summary>
    public void TouchDestroyModeBtn()
    {
        // Marks are cleared on both entry and exit, so toggling never carries old marks into a new
        // session.
        _BatchDestroyList.Clear();
        SetDestroyMode(!_DestroyMode);
    }

    public void StartBatchDestroyItem()
    {
        // Nothing is marked: show an alert and stay in destroy mode.
        if(_BatchDestroyList.Count == 0)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "분해할 아이템을 선택하세요");
            return;
        }

        List<int> UniqueIDList = new List<int>();

        for (int i = 0; i < _BatchDestroyList.Count; i++)
        {
            // Each marked slot is turned into its item's unique ID for the popup.
            UniqueIDList.Add(_BatchDestroyList[i].GetComponentInChildren<ItemIcon>()._UniqueID);
        }

        GameObject BatchDestroyUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/BatchDestroyUI", MyUtil.GetMainUI());
        BatchDestroyUI.SetActive(true);
        BatchDestroyUI.GetComponent<BatchDestroyUI>().SetUniqueIDList(UniqueIDList);
        // Leaving destroy mode here clears _BatchDestroyList. The ID list was already built from
        // it, so the popup keeps its IDs.
        SetDestroyMode(false);
    }

    /// <summary>
    /// 일괄파괴 모드
    /// </summary>
    /// <param name="On"></param>
    private void SetDestroyMode(bool On)
    {
        if (On)
        {
            // StartSort and every SetActionBtn call here run while _DestroyMode is still false.
            // Setting the flag first would make them return without doing anything.
            StartSort("All");

            // Greys everything that cannot be batch-destroyed, meaning non-equipment and equipped
            // items.
            HighlightEquipmentItem();

            SetActionBtn(_ActionBtn[0], false, false); //사용하기
            SetActionBtn(_ActionBtn[1], false, false); //마법부여
            SetActionBtn(_ActionBtn[2], false, false); //장착하기
            SetActionBtn(_ActionBtn[3], false, false); //장착해제
            SetActionBtn(_ActionBtn[4], false, false); //합성하기
            SetActionBtn(_ActionBtn[5], false, false); //판매하기
            // Only the batch-destroy confirm and cancel buttons stay visible and active.
            SetActionBtn(_ActionBtn[6], true, true); //일괄분해
            SetActionBtn(_ActionBtn[7], true, true); //일괄분해 취소
            SetActionBtn(_ActionBtn[8], false, false); //자동물약
            SetActionBtn(_ActionBtn[9], false, false); //상세정보

            _DestroyModeSprite.SetActive(true);
            // From here on, sorting and action-button changes are blocked until the mode is turned
            // off.
            _DestroyMode = true;

            if (_UnlockSlotObj != null)
            {
                _UnlockSlotObj.SetActive(false);
            }

            MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "분해할 아이템을 선택하세요");
        }
        else
        {
            // The flag is dropped first so that ResetActionBtn and StartSort below are allowed to
            // run.
            _DestroyMode = false;

            if (_UnlockSlotObj != null)
            {
                _UnlockSlotObj.SetActive(true);
            }

            _DestroyModeSprite.SetActive(false);

            for (int i = 0; i < _ItemList.transform.childCount; i++)
            {
                // Every slot is expected to have a "V" child. This hides all check marks.
                _ItemList.transform.GetChild(i).FindChild("V").gameObject.SetActive(false);
            }

            _BatchDestroyList.Clear();

            ResetActionBtn();
            StartSort("All");
            ReloadSelectItem();
        }
    }

    /// <summary>
    /// 장비창을 제외한 나머지는 회색으로 처리
    /// </summary>
    private void HighlightEquipmentItem()
    {
        // Each greyed slot also loses its UIButton through SetHalfHide. In batch-destroy mode only
        // unequipped weapons, shields and accessories keep an enabled button.
        for (int i = 0; i < _ItemList.transform.childCount; i++)
        {
            GameObject ItemSlot = _ItemList.transform.GetChild(i).gameObject;
            ItemIcon MyItemIcon = ItemSlot.GetComponentInChildren<ItemIcon>();
            MyItemType Type = MyItemIcon._ItemData._ItemType;

            if (Type != MyItemType.Accessori && Type != MyItemType.Shield && Type != MyItemType.Weapon)
            {
                //무기보조무기방어구 이외에는 회색으로 처리
                SetHalfHide(ItemSlot);
            }
            else
            {
                //장착된 아이템은 제외하기
                if (MyItemIcon._EquipIcon.activeSelf)
                {
                    // Equipped equipment is greyed too, because equipped items cannot be
                    // destroyed.
                    SetHalfHide(ItemSlot);
                }
            }
        }
    }

    /// <summary>
    /// 아이템 종류 색깔 고치기
    /// </summary>
    private void HighlightItemSort()
    {
        // Applies the same greying rule as HighlightEquipmentItem.
        for (int i = 0; i < _ItemList.transform.childCount; i++)
        {
            GameObject ItemSlot = _ItemList.transform.GetChild(i).gameObject;
            ItemIcon MyItemIcon = ItemSlot.GetComponentInChildren<ItemIcon>();
            MyItemType Type = MyItemIcon._ItemData._ItemType;
            if (Type != MyItemType.Accessori && Type != MyItemType.Shield && Type != MyItemType.Weapon)
            {
                //무기보조무기방어구 이외에는 회색으로 처리
                SetHalfHide(ItemSlot);
            }
            else
            {
                //장착된 아이템은 제외하기
                if (MyItemIcon._EquipIcon.activeSelf)
                {
                    SetHalfHide(ItemSlot);
                }
            }
        }
    }

    /// <summary>
    /// 정렬 버튼 초기화
    /// </summary>
    private void ResetSortBtn()
    {
        // Restores every sort button to white and enabled.
        int ChildCount = _SortBtn.transform.childCount;

        for (int i = 0; i < ChildCount; i++)
        {
            _SortBtn.transform.GetChild(i).GetComponent<UISprite>().color = Color.white;
            _SortBtn.transform.GetChild(i).GetComponent<UIButton>().enabled = true;
        }
    }

    /// <summary>
    /// 정렬 버튼 초기화
    /// </summary>
    /// <param name="SortCode"></param>
    private void SetTitleBtn(string SortCode)
    {
        // Re-enables every tab, then disables the one named SortCode so the current tab cannot be
        // pressed again. SortCode must name a child of _TitleBtn.
        int ChildCount = _TitleBtn.transform.childCount;

        for (int i = 0; i < ChildCount; i++)
        {
            UIButton Btn = _TitleBtn.transform.GetChild(i).GetComponent<UIButton>();

            Btn.enabled = true;
        }

        Transform Trans = _TitleBtn.transform.FindChild(SortCode);
        UIButton CurrentTitleBtn = Trans.GetComponent<UIButton>();
        CurrentTitleBtn.enabled = false;

        // The block overlay follows the disabled tab to mark it.
        _BlockTitleBtn.position = Trans.position;
    }

    public void ItemSort(GameObject Sender)
    {
        // The tab button's object name is the sort code, for example "Equipment" or "Consume".
        StartSort(Sender.name);
        MyAudioMgr.instance.PlaySound("Touch_01");
    }

    public void StartSort(string Code)
    {
        // "Current" reuses the stored code, as ReloadItemList does.
        if (Code == "Current")
        {
            Code = _CurrentSortCode;
        }

        // The code is stored before the destroy-mode check, so a refused sort still changes the
        // remembered tab.
        _CurrentSortCode = Code;

        if (_DestroyMode == true)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "일괄 분해를 완료 주세요");
            return;
        }

        _ItemList.GetComponent<UIGrid>().Reposition();

        // Each sort clears the selection and starts with all slots ungreyed.
        ResetSelectIcon();
        ResetSortBtn();

        ItemListCount = _ItemList.transform.childCount;

        for (int i = 0; i < _ItemList.transform.childCount; i++)
        {
            GameObject ItemSlot = _ItemList.transform.GetChild(i).gameObject;
            SetUnHalfHide(ItemSlot);
        }

        // Every code first gets the unique-point order from MyUtil. The branches below then grey
        // slots or lift equipped items on top of that order.
        ItemSortUniquePoint();

        if (Code.Equals("All"))
        {
            ItemSortUniquePoint();
            // EquipItemSort runs after the point sort, so equipped items end up in front of the
            // point order.
            EquipItemSort();
        }
        else if (Code.Equals("Equipment")) //장비
        {
            // "Equipment" greys everything except weapons, shields and accessories.
            for (int i = 0; i < _ItemList.transform.childCount; i++)
            {
                GameObject ItemSlot = _ItemList.transform.GetChild(i).gameObject;
                ItemIcon MyItemIcon = ItemSlot.GetComponentInChildren<ItemIcon>();
                ItemData Item = MyItemIcon._ItemData;

                if (Item._ItemType != MyItemType.Shield && Item._ItemType != MyItemType.Weapon && Item._ItemType != MyItemType.Accessori)
                {
                    //무기보조무기방어구 이외에는 회색으로 처리
                    SetHalfHide(ItemSlot);
                }
            }

            EquipItemSort();
            ItemSortUniquePoint();
        }
        else if (Code.Equals("Consume")) //소비
        {
            // "Consume" greys everything outside the five types listed. Piece items and equipment,
            // for instance, are greyed.
            for (int i = 0; i < _ItemList.transform.childCount; i++)
            {
                GameObject ItemSlot = _ItemList.transform.GetChild(i).gameObject;
                ItemIcon MyItemIcon = ItemSlot.GetComponentInChildren<ItemIcon>();
                ItemData Item = MyItemIcon._ItemData;

                if (Item._ItemType != MyItemType.Consume && Item._ItemType != MyItemType.HpPotion && Item._ItemType != MyItemType.Skill && Item._ItemType != MyItemType.Material && Item._ItemType != MyItemType.Crystal)
                {
                    SetHalfHide(ItemSlot);
                }
            }
        }
        else
        {
            // Codes other than the four named ones get only the point order and the greying pass
            // below.
            if (Code.Equals("UniquePoint"))
            {
                EquipItemSort();
                ItemSortUniquePoint();
            }
        }

        // Greyed slots are pushed to the end before the grid is laid out, so they appear after the
        // active ones.
        ItemSortHalfHide();
        _ItemList.GetComponent<UIGrid>().Reposition();
        _ItemList.GetComponentInParent<UIScrollView>().ResetPosition();
        // Uses the stored code, which for "Current" is the resolved value.
        SetTitleBtn(_CurrentSortCode);
    }

    private void ItemSortHalfHide()
    {
        // Moving a child to the end shifts later children down. The inner pass therefore re-reads
        // index i each time and also moves consecutive greyed slots that slide into position i.
        for (int i = 0; i < _ItemList.transform.childCount; i++)
        {
            for (int j = 0; j < _ItemList.transform.childCount; j++)
            {
                Transform CurrentTrans = _ItemList.transform.GetChild(i);
                ItemIcon CurrentItemIcon = CurrentTrans.GetComponentInChildren<ItemIcon>();

                if (CurrentItemIcon._HalfHideOn == true)
                {
                    // ItemListCount - 1 is the last sibling index, for example 19 for 20 slots.
                    CurrentTrans.SetSiblingIndex(ItemListCount - 1);
                }
            }
        }
    }

    private void ItemSortUniquePoint()
    {
        // MyUtil returns the slots in unique-point order. Writing each index in turn makes the
        // hierarchy follow that list.
        List<Transform> SortList = MyUtil.ItemSlotListUniquePointSort(_ItemList.transform);

        for (int i = 0; i < SortList.Count; i++)
        {
            SortList[i].SetSiblingIndex(i);
        }

        SortList.Clear();
        SortList = null;
    }

    private void SetHalfHide(GameObject Sender)
    {
        // Greying a slot disables its button as well as dimming the icon.
        Sender.GetComponent<UIButton>().enabled = false;
        Sender.GetComponentInChildren<ItemIcon>().HalfHide();
    }

    private void SetUnHalfHide(GameObject Sender)
    {
        // Reverses SetHalfHide.
        Sender.GetComponent<UIButton>().enabled = true;
        Sender.GetComponentInChildren<ItemIcon>().UnHalfHide();
    }

    /// <summary>
    /// 액션버튼 초기화
    /// </summary>
    private void ResetActionBtn()
    {
        // Idle layout with no selection: the enchant, merge and auto-potion buttons are shown, and
        // only auto-potion can be pressed.
        SetActionBtn(_ActionBtn[0], false, true); //사용하기
        SetActionBtn(_ActionBtn[1], true, false); //강화
        SetActionBtn(_ActionBtn[2], false, false); //장착하기
        SetActionBtn(_ActionBtn[3], false, true); //장착해제
        SetActionBtn(_ActionBtn[4], true, false); //합성하기
        SetActionBtn(_ActionBtn[5], false, false); //판매하기
        SetActionBtn(_ActionBtn[6], false, false); //분해하기
        SetActionBtn(_ActionBtn[7], false, false); //분해 취소
        SetActionBtn(_ActionBtn[8], true, true);   //자동물약
        SetActionBtn(_ActionBtn[9], false, false); //상세정보
    }

    public void MakeItemSlot()
    {
        // Rebuilds the background grid from scratch. Labels count from 1; for example, 30 unlocked
        // slots under a maximum of 50 give shadows 1 to 30 plus the unlock tile.
        NGUITools.DestroyChildren(_ItemShadow.transform);

        for (int i = 0; i < UserMgr.Singleton._CurrentInventorySlotCount; i++)
        {
            GameObject ItemSlotShadow = SimpleScript.MakeObjectWithParent("UI/Lobby/MyinventoryUI/ItemSlotShadow", _ItemShadow);
            UILabel SlotLabel = ItemSlotShadow.transform.FindChild("Num").GetComponent<UILabel>();
            SlotLabel.text = (i + 1).ToString();
        }

        if (UserMgr.Singleton._CurrentInventorySlotCount < MyUtil.GetConfigDB()._MaxInventoryCount)
        {
            _UnlockSlotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyinventoryUI/ItemSlotUnLock", _ItemShadow);
        }

        _ItemShadow.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Snapshot of the inventory taken at the last rebuild or reload.
    /// </summary>
    public List<InventoryData> _SaveInventory = new List<InventoryData>();

    private void SaveInventoryList()
    {
        // Fills the snapshot with the Clone result of every live entry. CheckSameInventoryData
        // compares against this list.
        _SaveInventory.Clear();

        for (int i = 0; i < UserMgr.Singleton._Inventory.Count; i++)
        {
            _SaveInventory.Add(UserMgr.Singleton._Inventory[i].Clone());
        }
    }

    private void ShowAllItem()
    {
        // The live inventory is sorted first, so the slot order and the snapshot follow the sorted
        // order.
        MyUtil.InventorySort();

        NGUITools.DestroyChildren(_ItemList.transform);
        int Count = UserMgr.Singleton._Inventory.Count;

        SaveInventoryList();

        for (int i = 0; i < Count; i++)
        {
            GameObject ItemSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/ItemSlot", _ItemList);
            // Slots are named by their inventory index when built. Later sorts move them but keep
            // the name.
            ItemSlot.name = i.ToString();
            // Each slot's click calls TouchItem with the slot object itself as the argument.
            EventDelegate Event = new EventDelegate(this, "TouchItem");
            Event.parameters[0] = SimpleScript.MakeNguiParameter(ItemSlot, typeof(GameObject));
            EventDelegate.Add(ItemSlot.GetComponent<UIButton>().onClick, Event);

            GameObject ItemIcon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", ItemSlot);
            // The count is carried as ObscuredInt, the anti-cheat type the inventory uses.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TempCount = UserMgr.Singleton._Inventory[i]._Count;

            ItemIcon Icon = ItemIcon.GetComponent<ItemIcon>();
            Icon.SetUniqueID(UserMgr.Singleton._Inventory[i]._UniqueId);
            Icon.SetItemIconWithItemData(MyItemIconType.SpriteWithCount, UserMgr.Singleton._Inventory[i]._ItemData, TempCount);
            Icon.ReloadItemData();
        }

        _ItemList.GetComponent<UIGrid>().Reposition();
        // The scroll view returns to its start after a rebuild.
        _ListScrollView.ResetPosition();
    }

    private void EquipItemSort()
    {
        for (int i = 0; i < _ItemList.transform.childCount; i++)
        {
            GameObject ItemSlot = _ItemList.transform.GetChild(i).gameObject;
            ItemIcon CurrentItemIcon = ItemSlot.GetComponentInChildren<ItemIcon>();

            // Only equipment types are considered; other types stay in place.
            switch (CurrentItemIcon._ItemData._ItemType)
            {
                case MyItemType.Shield:
                case MyItemType.Weapon:
                case MyItemType.Accessori:

                    if (CurrentItemIcon._EquipIcon.activeSelf == true)
                    {
                        // An equipped item is moved to the front. With several equipped items, the
                        // last one visited ends up first.
                        _ItemList.transform.GetChild(i).SetSiblingIndex(0);
                    }

                    // The equip marker is refreshed after the check, so the move uses the marker's
                    // state from before this refresh.
                    CurrentItemIcon.CheckEquip();
                    break;
            }
        }
    }

    public void ReloadSelectItem()
    {
        // Nothing is selected, so there is nothing to reload.
        if(_SelectItemIcon == null)
        {
            return;
        }

        _SelectItemIcon.GetComponent<ItemIcon>().ReloadItemData();
        // Re-runs the full selection with the slot, which is the icon's parent.
        TouchItem(_SelectItemIcon.transform.parent.gameObject);
    }

    public void ShowMergeItemUI()
    {
        // Requires a current selection.
        ItemIcon CurrentItemIcon = _SelectItemIcon.GetComponent<ItemIcon>();
        ItemData Item = CurrentItemIcon._ItemData;

        GameObject MergeItemUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/MergeItemUI", MyUtil.GetMainUI());
        MergeItemUI.GetComponent<MergeItemUI>().SetItemData(Item, CurrentItemIcon._UniqueID);
    }

    public void TouchItem(GameObject sender)
    {
        // sender is the slot, and the selection stores its icon child.
        _SelectItemIcon = sender.GetComponentInChildren<ItemIcon>().gameObject;

        _SelectIconSprite.SetActive(true);
        _SelectIconSprite.transform.position = sender.transform.position;

        ItemIcon ItemIcon = _SelectItemIcon.GetComponent<ItemIcon>();
        _SelectUniqueID = ItemIcon._UniqueID;

        ItemData Item = ItemIcon._ItemData;
        ShowDetailUI(Item);
        ShowActionBtn(Item);

        // For equipment, the equip or unequip button is revealed depending on the icon's "Equip"
        // child. ShowActionBtn has hidden both just before.
        if (Item._ItemType == MyItemType.Shield || Item._ItemType == MyItemType.Weapon || Item._ItemType == MyItemType.Accessori)
        {
            if (_SelectItemIcon.transform.FindChild("Equip").gameObject.activeSelf == true)
            {
                SetActionBtn(_ActionBtn[3], true, true); //장착해제버튼
            }
            else
            {
                SetActionBtn(_ActionBtn[2], true, true); //장착하기버튼
            }
        }

        // In destroy mode SetActionBtn ignored the calls above, so only the mark changes. Equipped
        // items raise "Err_09"; other items flip their "V" mark and their membership in
        // _BatchDestroyList.
        if (_DestroyMode == true)
        {
            if (_SelectItemIcon.transform.FindChild("Equip").gameObject.activeSelf == true)
            {
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_09");
                return;
            }

            GameObject VEffect = sender.transform.FindChild("V").gameObject;

            if (VEffect.activeSelf == true)
            {
                _BatchDestroyList.Remove(sender);
                VEffect.SetActive(false);
            }
            else
            {
                _BatchDestroyList.Add(sender);
                VEffect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 아이템 정보창의 버튼 세팅
    /// </summary>
    /// <param name="ItemData"></param>
    private void ShowActionBtn(ItemData ItemData)
    {
        // Weapons, shields and accessories: use, enchant and auto-potion are shown and pressable.
        // TouchItem adds equip or unequip afterwards.
        if (ItemData._ItemType == MyItemType.Shield || ItemData._ItemType == MyItemType.Weapon || ItemData._ItemType == MyItemType.Accessori)
        {
            SetActionBtn(_ActionBtn[0], true, true); //사용하기
            SetActionBtn(_ActionBtn[1], true, true); //마법부여
            SetActionBtn(_ActionBtn[2], false, true); //장착하기
            SetActionBtn(_ActionBtn[3], false, true); //장착해제
            SetActionBtn(_ActionBtn[4], false, false); //합성하기
            SetActionBtn(_ActionBtn[5], false, false); //판매하기
            SetActionBtn(_ActionBtn[6], false, false); //분해하기
            SetActionBtn(_ActionBtn[7], false, false); //분해 취소
            SetActionBtn(_ActionBtn[8], true, true); //자동물약
            SetActionBtn(_ActionBtn[9], false, false); //상세정보
        }
        else if (ItemData._ItemType == MyItemType.Crystal)
        {
            // Crystal: enchant and merge are shown but not pressable; sell and auto-potion are
            // active.
            SetActionBtn(_ActionBtn[0], false, true); //사용하기
            SetActionBtn(_ActionBtn[1], true, false); //마법부여
            SetActionBtn(_ActionBtn[2], false, false); //장착하기
            SetActionBtn(_ActionBtn[3], false, true); //장착해제
            SetActionBtn(_ActionBtn[4], true, false); //합성하기
            SetActionBtn(_ActionBtn[5], true, true); //판매하기
            SetActionBtn(_ActionBtn[6], false, false); //분해하기
            SetActionBtn(_ActionBtn[7], false, false); //분해 취소
            SetActionBtn(_ActionBtn[8], true, true); //자동물약
            SetActionBtn(_ActionBtn[9], false, false); //상세정보
        }
        else if (ItemData._ItemType == MyItemType.HpPotion
            || ItemData._ItemType == MyItemType.Skill
            || ItemData._ItemType == MyItemType.Piece)
        {
            // HpPotion, Skill and Piece: merge, sell and auto-potion are active.
            SetActionBtn(_ActionBtn[0], false, true); //사용하기
            SetActionBtn(_ActionBtn[1], false, false); //마법부여
            SetActionBtn(_ActionBtn[2], false, false); //장착하기
            SetActionBtn(_ActionBtn[3], false, true); //장착해제
            SetActionBtn(_ActionBtn[4], true, true); //합성하기
            SetActionBtn(_ActionBtn[5], true, true); //판매하기
            SetActionBtn(_ActionBtn[6], false, false); //분해하기
            SetActionBtn(_ActionBtn[7], false, false); //분해 취소
            SetActionBtn(_ActionBtn[8], true, true); //자동물약
            SetActionBtn(_ActionBtn[9], false, false); //상세정보
        }
        else if (ItemData._ItemType == MyItemType.Consume)
        {
            // Consume: sell, auto-potion and detail are active.
            SetActionBtn(_ActionBtn[0], false, true); //사용하기
            SetActionBtn(_ActionBtn[1], false, false); //마법부여
            SetActionBtn(_ActionBtn[2], false, false); //장착하기
            SetActionBtn(_ActionBtn[3], false, true); //장착해제
            SetActionBtn(_ActionBtn[4], false, false); //합성하기
            SetActionBtn(_ActionBtn[5], true, true); //판매하기
            SetActionBtn(_ActionBtn[6], false, false); //분해하기
            SetActionBtn(_ActionBtn[7], false, false); //분해 취소
            SetActionBtn(_ActionBtn[8], true, true); //자동물약
            SetActionBtn(_ActionBtn[9], true, true); //상세정보
        }
        else
        {
            // Any other type: merge is shown but disabled; sell and auto-potion are active.
            SetActionBtn(_ActionBtn[0], false, true); //사용하기
            SetActionBtn(_ActionBtn[1], false, true); //마법부여
            SetActionBtn(_ActionBtn[2], false, false); //장착하기
            SetActionBtn(_ActionBtn[3], false, true); //장착해제
            SetActionBtn(_ActionBtn[4], true, false); //합성하기
            SetActionBtn(_ActionBtn[5], true, true); //판매하기
            SetActionBtn(_ActionBtn[6], false, false); //분해하기
            SetActionBtn(_ActionBtn[7], false, false); //분해 취소
            SetActionBtn(_ActionBtn[8], true, true); //자동물약
            SetActionBtn(_ActionBtn[9], false, false); //상세정보
        }
    }

    /// <summary>
    /// 액션버튼 조종
    /// </summary>
    /// <param name="Btn">버튼</param>
    /// <param name="Show">보여주나?</param>
    /// <param name="OnOff">버튼이 눌려지나?</param>
    private void SetActionBtn(GameObject Btn, bool Show, bool OnOff)
    {
        // In batch-destroy mode the button layout is frozen. Callers that must change it do so
        // before the flag is set.
        if (_DestroyMode == true)
        {
            return;
        }

        // Show false hides the button. Show true with OnOff false shows it dimmed to alpha 0.3 and
        // unpressable.
        if (Show == true)
        {
            Btn.SetActive(true);

            if (OnOff == true)
            {
                Btn.GetComponent<UIButton>().enabled = true;
                Btn.GetComponent<UISprite>().alpha = 1.0f;
            }
            else
            {
                Btn.GetComponent<UIButton>().enabled = false;
                Btn.GetComponent<UISprite>().alpha = 0.3f;
            }
        }
        else
        {
            Btn.SetActive(false);
        }
    }

    /// <summary>
    /// 아이템 사용하기 팝업 출력
    /// </summary>
    public void UseItem()
    {
        // The popup receives only the unique ID.
        int UniqueID = _SelectItemIcon.GetComponent<ItemIcon>()._UniqueID;
        GameObject UseUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/UseUI", MyUtil.GetMainUI());
        UseUI.GetComponent<UseUI>().SetUniqueID(UniqueID);
    }


    /// <summary>
    /// 아이템 장착하기
    /// </summary>
    public void EquipItem()
    {
        ItemIcon Icon = _SelectItemIcon.GetComponent<ItemIcon>();
        int UniqueID = Icon._UniqueID;
        ItemData Item = _SelectItemIcon.GetComponent<ItemIcon>()._ItemData;

        // Only equipment is passed to MyUtil.EquipItem.
        if (Item._ItemType == MyItemType.Shield || Item._ItemType == MyItemType.Weapon || Item._ItemType == MyItemType.Accessori)
        {
            MyUtil.EquipItem(UniqueID);
            Icon.CheckEquip();
        }

        SetActionBtn(_ActionBtn[2], false, false); //장착하기버튼
        SetActionBtn(_ActionBtn[3], true, true); //장착해제버튼
        SimpleScript.MakeObjectWithParent(_EquipEffect, MyUtil.GetMainUI());

        MyAudioMgr.instance.PlaySound("Equip_Item_01");
        // Refreshes every slot's data and equip marker, which also clears the current selection.
        ReloadItemInfo();
    }

    /// <summary>
    /// 아이템 해제하기
    /// </summary>
    public void UnEquipItem()
    {
        ItemIcon Icon = _SelectItemIcon.GetComponent<ItemIcon>();
        int UniqueID = Icon._UniqueID;

        // If MyUtil.UnEquipItem returns false, the method stops here with the buttons and marker
        // unchanged.
        bool Check = MyUtil.UnEquipItem(UniqueID);

        if (Check == false)
        {
            return;
        }

        SetActionBtn(_ActionBtn[2], true, true); //장착하기버튼
        SetActionBtn(_ActionBtn[3], false, true); //장착해제버튼
        Icon.CheckEquip();
        SimpleScript.MakeObjectWithParent(_EquipEffect, MyUtil.GetMainUI());
        MyAudioMgr.instance.PlaySound("Equip_Item_01");
    }

    /// <summary>
    /// 아이템의 버프창 보여주기
    /// </summary>
    public void ShowBuffUI()
    {
        ItemData ItemData = _SelectItemIcon.GetComponent<ItemIcon>()._ItemData;

        GameObject BuffUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/BuffUI", MyUtil.GetMainUI());
        // Uses _SelectUniqueID, which the last TouchItem set.
        BuffUI.GetComponent<BuffUI>().SetItemData(ItemData, _SelectUniqueID);
    }

    /// <summary>
    /// 디테일UI 보여주기
    /// </summary>
    /// <param name="ItemData"></param>
    private void ShowDetailUI(ItemData ItemData)
    {
        _DetailUI.SetActive(true);
        _NonDetailUI.SetActive(false);

        _ItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(ItemData);
        // The detail scroll returns to its start for each new item.
        _DetailUI.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 판매여부를 확인하는 팝업
    /// </summary>
    public void ShowSellUI()
    {
        int UniqueID = _SelectItemIcon.GetComponent<ItemIcon>()._UniqueID;

        GameObject SellUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/SellUI", MyUtil.GetMainUI());
        // SellUI reads the count and price itself from the ID.
        SellUI.GetComponent<SellUI>().SetUniqueID(UniqueID);
    }

    /// <summary>
    /// 파괴여부를 확인하는 팝업
    /// </summary>
    public void ShowDestroyUI()
    {
        int UniqueID = _SelectItemIcon.GetComponent<ItemIcon>()._UniqueID;

        // Equipped items cannot be destroyed. The alert uses the same "Err_09" key as batch mode.
        if (MyUtil.CheckEquipItem(UniqueID) == true)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_09");
            return;
        }
        else
        {
            GameObject DestroyUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/DestroyItemUI", MyUtil.GetMainUI());
            DestroyUI.GetComponent<DestroyItemUI>().SetUniqueID(UniqueID);
        }
    }

    private void OnDestroy()
    {
        // Leaving the screen triggers UserMgr's collect and save.
        UserMgr.Singleton.GCCollect();
        UserMgr.Singleton.SaveUserData();
    }
}
