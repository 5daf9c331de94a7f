/*
 * Lists the player's inventory items of one type as selectable icons, and equips or unequips the
 * selected one. ShowItemList rebuilds both grids and clears the selection. Clicking a slot calls
 * TouchItemIcon, which records the selection, fills the detail panel and chooses which of the two
 * buttons to show. EquipItem and CancelEquipItem then act on that selection and close the panel.
 * _Type decides whether equipping goes to gear by unique id or to a character's potion or skill
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemListUI : MyClass{

	/// <summary>
	/// Chooses the branch taken in EquipItem and whether HideUI reloads the parent MyCharUI.
	/// </summary>
	public ItemListUIType _Type;
	
	public UILabel _TitleLabel;

    public Transform _ItemGrid;
    public Transform _ItemShadowSlotGrid;

    /// <summary>
    /// _Btn[0] is shown for an unequipped selection and _Btn[1] for an equipped one; see
    /// TouchItemIcon.
    /// </summary>
    public GameObject[] _Btn;
    public GameObject _DetailUI;
    public GameObject _DetailInfoUI;

    public GameObject _SelectItemIcon;

    public GameObject _NoItemLabel;

    /// <summary>
    /// Holds the selected slot's first child. TouchItemIcon sets it and ShowItemList clears it.
    /// EquipItem and CancelEquipItem read its ItemIcon, so they need a selection first.
    /// </summary>
    GameObject _SelectItem;

    GameObject _ItemDetailInfo;
    void Start()
    {
        GameObject _DetailinfoPos = _DetailUI.transform.FindChild("DetailInfoPos").gameObject;
        // Created once and reused; ShowDetailUI only passes it new item data.
        _ItemDetailInfo = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo", _DetailinfoPos);
        _DetailUI.SetActive(false);
    }

    public void EquipItem()
    {
        ItemIcon _ItemIcon = _SelectItem.GetComponent<ItemIcon>();
        ItemData _ItemData = _ItemIcon._ItemData;
        int _UniqueID = _ItemIcon._UniqueID;
		if (_Type == ItemListUIType.EquipItem) 
		{
			MyUtil.EquipItem (_UniqueID);
            HideUI();
            SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", LobbyMainUI.Singleton._EffectUI);
            MyAudioMgr.instance.PlaySound("Equip_Item_01");
        } 
        else if(_Type == ItemListUIType.EquipPotionSkill)
        {
            // The potion and skill branches each find the parent EquipPotionUI to get the
            // character index. If equipping fails, the alert shows, but the list still closes and
            // the matching panel still refreshes.
            if (_ItemData._ItemType == MyItemType.HpPotion)
            {
                EquipPotionUI _EquipPotionUI = _gameObject.GetComponentInParent<EquipPotionUI>();
                bool bResult = MyUtil.EquipHpPotion(_EquipPotionUI.GetCharIndex(), _ItemData._ItemCode);
                if (!bResult)
                {
                    MyUtil.ShowAlertWithLocalizeKey("EquipPotion_Err_01");
                }
                HideUI();
                _EquipPotionUI.ShowEquipHpPotion();
            }
            if (_ItemData._ItemType == MyItemType.Skill)
            {
                EquipPotionUI _EquipPotionUI = _gameObject.GetComponentInParent<EquipPotionUI>();
                bool bResult = MyUtil.EquipSkill(_EquipPotionUI.GetCharIndex(), _ItemData._ItemCode);
                if (!bResult)
                {
                    MyUtil.ShowAlertWithLocalizeKey("EquipPotion_Err_01");
                }
                HideUI();
                _EquipPotionUI.ShowEquipSkillPotion();
            }
        }
    }

    public void CancelEquipItem()
    {
        ItemIcon _ItemIcon = _SelectItem.GetComponent<ItemIcon>();
        int _UniqueID = _ItemIcon._UniqueID;
        // On failure nothing else happens: no effect, no sound, and the list stays open.
        bool bResult = MyUtil.UnEquipItem(_UniqueID);
        if(!bResult)
        {
            return;
        }

        SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", LobbyMainUI.Singleton._EffectUI);
        HideUI();
        MyAudioMgr.instance.PlaySound("Equip_Item_01");
    }
    
    void HideUI()
    {
        if(_Type == ItemListUIType.EquipItem)
        {
            // Only the gear list reloads the character view. The potion and skill branches in
            // EquipItem refresh EquipPotionUI themselves.
            _gameObject.GetComponentInParent<MyCharUI>().ReloadMyCharUI();
        }
        _gameObject.SetActive(false);
    }

    

	public void ShowItemList(MyItemType ItemType)
	{

        _ItemGrid.GetComponentInParent<UIScrollView>().ResetPosition();

        // Clears any earlier selection and shows _Btn[0] dimmed and unclickable until an icon is
        // touched.
        _SelectItemIcon.SetActive(false);
        _SelectItem = null;
        _DetailUI.SetActive(false);
        _DetailInfoUI.SetActive(true);
        _Btn[0].SetActive(true);
        _Btn[1].SetActive(false);
        _Btn[0].GetComponent<UISprite>().alpha = 0.3f;
        _Btn[0].GetComponent<UIButton>().enabled = false;
		if (ItemType == MyItemType.Weapon)
        {
			_TitleLabel.text = MyUtil.GetLocalizeTextWithKey("WeaponTitle");
        }
        if (ItemType == MyItemType.Shield)
        {
			_TitleLabel.text = MyUtil.GetLocalizeTextWithKey("ShieldTitle");
        }
        if (ItemType == MyItemType.HpPotion)
        {
			_TitleLabel.text = MyUtil.GetLocalizeTextWithKey("ConsumeTItle");
        }
		if (ItemType == MyItemType.Accessori) 
		{
			_TitleLabel.text = MyUtil.GetLocalizeTextWithKey("AccessoriesTitle");
		}
        // This second HpPotion check runs after the first, so the HpPotion title ends up as
        // "HpPotionTitle".
        if(ItemType == MyItemType.HpPotion)
        {
            _TitleLabel.text = MyUtil.GetLocalizeTextWithKey("HpPotionTitle");
        }
        if (ItemType == MyItemType.Skill)
        {
            _TitleLabel.text = MyUtil.GetLocalizeTextWithKey("SkillPotionTitle");
        }
        NGUITools.DestroyChildren(_ItemGrid);
        NGUITools.DestroyChildren(_ItemShadowSlotGrid);
        int Count = 0;
        // Each matching item gets one slot and one shadow slot, so both grids keep the same child
        // count. The slot's click delegate receives the slot itself. Count tallies the matches.
        for (int i = 0; i < UserMgr.Singleton._Inventory.Count; i++)
		{
            if(UserMgr.Singleton._Inventory[i]._ItemData._ItemType == ItemType)
			{
				GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/ItemSlot", _ItemGrid.gameObject);
                EventDelegate _Event = new EventDelegate(this, "TouchItemIcon");
                _Event.parameters[0] = SimpleScript.MakeNguiParameter(_Slot, typeof(GameObject));
                EventDelegate.Add(_Slot.GetComponent<UIButton>().onClick, _Event);


                GameObject _ItemIconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _Slot);
                _ItemIconObj.GetComponent<ItemIcon>().SetUniqueID((int)UserMgr.Singleton._Inventory[i]._UniqueId);
                // Potions and skills show a stack count on the icon; other types show only the
                // sprite.
                if (ItemType == MyItemType.HpPotion || ItemType == MyItemType.Skill)
                {
                    _ItemIconObj.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.SpriteWithCount, UserMgr.Singleton._Inventory[i]._ItemData, (int)UserMgr.Singleton._Inventory[i]._Count);
                    Count++;
                }
                else
                {
                    _ItemIconObj.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite, UserMgr.Singleton._Inventory[i]._ItemData);
                    Count++;
                }
                
                SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/ShadowSlot", _ItemShadowSlotGrid.gameObject);
            }
		}

        // Sorting sets the sibling order before Reposition lays the grid out.
        ItemListSortUniquePoint();

        _ItemGrid.GetComponent<UIGrid>().Reposition();
        _ItemShadowSlotGrid.GetComponent<UIGrid>().Reposition();

        _NoItemLabel.SetActive(true);
        if(Count != 0)
        {
            _NoItemLabel.SetActive(false);
        }
	}

    /// <summary>
    /// Orders slots by their item's unique point, highest first, then writes that order back as
    /// sibling indices. List.Sort is not stable, so items with equal points may land in either
    /// order.
    /// </summary>
    void ItemListSortUniquePoint()
    {
        List<GameObject> _IconList = new List<GameObject>();
        for(int i =0; i < _ItemGrid.childCount; i++)
        {
            _IconList.Add(_ItemGrid.GetChild(i).gameObject);
        }

        _IconList.Sort(delegate(GameObject A, GameObject B)
        {
            ItemData _DataA = A.GetComponentInChildren<ItemIcon>()._ItemData;
            float _UniquePointA = MyUtil.GetUniquePointWithItemData(_DataA);
            ItemData _DataB = B.GetComponentInChildren<ItemIcon>()._ItemData;
            float _UniquePointB = MyUtil.GetUniquePointWithItemData(_DataB);
            if (_UniquePointA > _UniquePointB) return -1;
            else if (_UniquePointA < _UniquePointB) return 1;
            return 0;
        });


        for(int i = 0; i < _IconList.Count; i++)
        {
            _IconList[i].transform.SetSiblingIndex(i);
        }
        _ItemGrid.GetComponent<UIGrid>();
    }

    /// <summary>
    /// Hides every slot in both grids, then reactivates the first Count of each. The shadow grid
    /// needs at least as many children as the item grid, and Count must not exceed that.
    /// </summary>
    void HideBlankItemSlot(int Count)
    {
        int ChildCount = _ItemGrid.transform.childCount;
        for(int i =0;i < ChildCount; i++)
        {
            _ItemShadowSlotGrid.GetChild(i).gameObject.SetActive(false);
            _ItemGrid.GetChild(i).gameObject.SetActive(false);
        }
        for(int i =0;i < Count; i++)
        {
            _ItemShadowSlotGrid.GetChild(i).gameObject.SetActive(true);
            _ItemGrid.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void TouchItemIcon(GameObject Slot)
    {
        ShowDetailUI(Slot.GetComponentInChildren<ItemIcon>()._ItemData);

        // The highlight moves onto the slot's first child. That child's "Equip" child marks the
        // item as already equipped.
        _SelectItem = Slot.transform.GetChild(0).gameObject;
        _SelectItemIcon.SetActive(true);
        _SelectItemIcon.transform.position = _SelectItem.transform.position;

        if( _SelectItem.transform.FindChild("Equip").gameObject.activeSelf)
        {
            _Btn[0].SetActive(false);
            _Btn[1].SetActive(true);
        }
        else
        {
            _Btn[0].SetActive(true);
            _Btn[1].SetActive(false);
            _Btn[0].GetComponent<UISprite>().alpha = 1.0f;
            _Btn[0].GetComponent<UIButton>().enabled = true;
        }

    }

    /// <summary>
    /// Replaces the placeholder info panel with the detail panel for the touched item.
    /// </summary>
    void ShowDetailUI(ItemData ItemData)
    {
        _DetailInfoUI.SetActive(false);
        _DetailUI.SetActive(true);


        _ItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(ItemData);
    }
}
