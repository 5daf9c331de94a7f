/*
 * Renders one item as an icon prefab: its sprite and shadow, plus either a stack count or, for
 * other types, star grade, buff mark, "+N" enchant, level frame, equip marker and extra passive
 * slots. Callers use the SetItemIcon overloads. The item-code overloads look up ItemData, and the
 * count overloads store _ItemCount first; all of them end in SetItemIconWithItemData(IconType,
 * ItemData). The icon type then decides the count label last. _UniqueID must be set before
 * CheckEquip or ReloadItemData can match the item.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemIcon : MyClass 
{
	public GameObject _LvObj; 
	public MyItemIconType _IconType; 
	private ObscuredInt _ItemCount; 
	public UISprite _ItemSprite; 
	public UILabel _ItemCountLabel; 
	public UILabel _ItemEnchantLabel; 
	public GameObject _EquipIcon; 
	public ItemData _ItemData; 
	public int _UniqueID; 
	public GameObject _UniqueLv; 
	public GameObject _AdditivePassiveObj; 
	public GameObject _BuffSprite; 
	public UISprite _CharSprite; 
	public GameObject _HalfHideObj; 
	public bool _HalfHideOn; 

	public void CheckEquip() 
	{ 
		_HalfHideObj.SetActive(false); 
		_EquipIcon.SetActive(false); 
		_CharSprite.gameObject.SetActive(false); 

		// Only weapons, shields and accessories are compared against the characters' equip lists.
		if( _ItemData._ItemType == MyItemType.Weapon || _ItemData._ItemType == MyItemType.Shield || _ItemData._ItemType == MyItemType.Accessori  ) 
		{ 
			for(int i = 0; i < UserMgr.Singleton._CharList.Count; i++) 
			{ 
				CharData chardata = UserMgr.Singleton._CharList[i]; 

				for(int k = 0; k < chardata._Equip_Item.Count; k++) 
				{ 
					// The equip marker shows whoever wears the item. The owner sprite and half
					// cover are added only when the wearer is not the current character. The break
					// leaves only the inner loop, so the remaining characters are still checked.
					if(chardata._Equip_Item[k]._UniqueId == _UniqueID) 
					{ 
						_EquipIcon.SetActive(true); 
						if(UserMgr.Singleton._CurrentCharIndex != i) 
						{ 
							_CharSprite.gameObject.SetActive(true); 
							_CharSprite.spriteName = chardata.GetCharCode(); 
							_HalfHideObj.SetActive(true); 
						} 

						break; 
					} 
				}
			} 
		} 
	}

	public void HalfHide() 
	{ 
		_HalfHideOn = true; 
		_HalfHideObj.SetActive(true); 
	}

	public void UnHalfHide() 
	{ 
		_HalfHideOn = false; 
		_HalfHideObj.SetActive(false); 
	}

	public string GetItemCode() 
	{ 
		return _ItemData._ItemCode; 
	}

	public void SetUniqueID( int UniqueID ) { _UniqueID = UniqueID; }

	void ShowAdditivePassive() 
	{ 
		for (int i = 0; i < _AdditivePassiveObj.transform.childCount; i++ ) { _AdditivePassiveObj.transform.GetChild(i).gameObject.SetActive(false); } 

		for(int i = 0; i < _ItemData._AdditivePassive.Count; i++ ) 
		{ 
			// An empty passive code opens the empty slot Slot_(i+1), while a filled one shows its
			// sprite on child i+1; index 0 uses Slot_1 or child 1.
			if(_ItemData._AdditivePassive[i]._ItemCode.Equals(string.Empty)) 
			{ 
				string _SlotName = "Slot_" + (i+1).ToString(); 
				_AdditivePassiveObj.transform.FindChild(_SlotName).gameObject.SetActive(true); 
				continue; 
			}

			string _ItemCode = (string)_ItemData._AdditivePassive[i]._ItemCode; 
			GameObject obj = _AdditivePassiveObj.transform.FindChild((i+1).ToString()).gameObject; 
			string _SpriteName = G2U._Item_DB.GetRow(_ItemCode)._Name_SpriteName; 
			obj.SetActive(true); 
			obj.GetComponent<UISprite>().spriteName = _SpriteName; 
		}
	}

	public void SetItemIconWithItemCode( MyItemIconType IconType, string ItemCode ) 
	{ 
		SetItemIconWithItemData(IconType,MyUtil.GetItemDataWithItemCode(ItemCode)); 
	}

	public void SetItemIconWithItemCode(MyItemIconType IconType, string ItemCode, int Count ) 
	{ 
		ItemData itemData = MyUtil.GetItemDataWithItemCode(ItemCode);
		SetItemIconWithItemData(IconType,itemData,Count); 
	}

	public void SetItemIconWithItemData( MyItemIconType IconType, ItemData ItemData, int Count )
	{ 
		_ItemCount = Count; 
		SetItemIconWithItemData(IconType,ItemData); 
	}

	public void SetItemIconWithItemData( MyItemIconType IconType, ItemData ItemData )
	{ 
		_IconType = IconType; 
		_ItemData = ItemData; 
		Google2u.Item_DbRow _info = G2U._Item_DB.GetRow(_ItemData._ItemCode); 

		// Without a table row, the code logs, removes that item code from the user's inventory and
		// returns, leaving the sprite as it was.
		if(_info == null)
		{ 
            print(ItemData._ItemCode + ": 아이템은 없습니다."); 
            UserMgr.Singleton.RemoveItem(ItemData._ItemCode); 
			return; 
		}

		_ItemSprite.spriteName = _info._Name_SpriteName;
        _ItemSprite.transform.FindChild("Shadow").GetComponent<UISprite>().spriteName = _info._Name_SpriteName;

        // Stackable types show a count; every other type takes the equipment branch.
        if (_ItemData._ItemType == MyItemType.HpPotion
            || _ItemData._ItemType == MyItemType.Skill 
            || ItemData._ItemType == MyItemType.Material 
            || ItemData._ItemType == MyItemType.Crystal
            || ItemData._ItemType == MyItemType.Consume
            || ItemData._ItemType == MyItemType.Piece)
		{ 
			ShowItemCount(); 
		} 
		else
		{ 
			ShowUniqueLv(); 
			ShowBuffSPrite(); 
			ShowEnchantCount(); 
			ShowItemLevel(); 
			CheckEquip(); 
			ShowAdditivePassive(); 
		} 

		// Crystals also get a level frame even though they take the count branch.
		if(ItemData._ItemType == MyItemType.Crystal) 
		{ 
			ShowItemLevel(); 
		}
		// These run last, so the icon type wins over the branch above; Sprite clears the count
		// even for stackables.
		if( _IconType == MyItemIconType.Sprite ) 
		{ 
			HideItemCount(); 
		}
		if( _IconType == MyItemIconType.SpriteWithCount ) 
		{ 
			ShowItemCount(); 
		} 
	}

	public void HideUnique() 
	{ 
		_UniqueLv.SetActive(false); 
	}

	void ShowCrystalLv() 
	{ 
		string _SpriteName = G2U._Item_DB.GetRow(_ItemData._ItemCode)._Name_SpriteName; 
		// Reads the third '_'-separated part of the sprite name as a number and opens the child
		// named one higher; a sprite named a_b_2 opens child 3.
		int Lv = int.Parse(_SpriteName.Split('_')[2]);

		for(int i = 0; i < _LvObj.transform.childCount; i++) 
		{
			_LvObj.transform.GetChild(i).gameObject.SetActive(false); 
		}

		_LvObj.transform.FindChild((Lv+1).ToString()).gameObject.SetActive(true);
	}

	public void HideItemBackGround() 
	{ 
		_LvObj.SetActive(false); 
	}

	public void HideAdditivePassiveIcon() { _AdditivePassiveObj.SetActive(false); } 

	void ShowUniqueLv() 
	{ 
		float Point = MyUtil.GetUniquePointWithItemData(_ItemData); 
		int Star = MyUtil.ConvertUniquePointToStar(Point,(int)_ItemData._Level);
		
		for (int i = 0; i < _UniqueLv.transform.childCount; i++ ) { _UniqueLv.transform.GetChild(i).gameObject.SetActive(false); } 

		// The star count is at least 1. Values 1 to 5 open the child of that name, and 6 or more
		// open child 6 with a label such as "x7".
		Star = Mathf.Max(Star,1); 
		if(Star >= 6) 
		{ 
			GameObject MaxStarObj = _UniqueLv.transform.FindChild("6").gameObject; 
			MaxStarObj.SetActive(true); 
			MaxStarObj.GetComponentInChildren<UILabel>().text = string.Format("x{0}",Star.ToString("n0")); 
			return; 
		}

		GameObject StarObj = _UniqueLv.transform.FindChild(Star.ToString()).gameObject; 
		StarObj.SetActive(true); 
	}


	void ShowBuffSPrite() { _BuffSprite.SetActive(_ItemData._BuffPoint > 0); } 
	public void HideBuffSprite() { _BuffSprite.SetActive(false); } 

	void HideItemCount() 
	{ 
		_ItemCountLabel.text = string.Empty; 
	}

	bool CheckEquipmentItem() 
	{ 
		if ( _ItemData._ItemType == MyItemType.Weapon || _ItemData._ItemType == MyItemType.Accessori || _ItemData._ItemType == MyItemType.Shield ) 
			return true; 
		return false; 
	}

	void ShowItemCount() 
	{ 
		if(CheckEquipmentItem())
		{ 
			HideItemCount(); 
			return; 
		}

		// Equipment never shows a count, even with SpriteWithCount. NGUI color tags tint the "x".
		_ItemCountLabel.text = string.Format("[999999]x[-]{0}",_ItemCount.ToString("n0")); 
	}

	public void HideEnchantCount() 
	{ 
		_ItemEnchantLabel.text = string.Empty; 
	}

	void ShowEnchantCount() 
	{ 
		// At +0 the label is left unchanged, not cleared; HideEnchantCount clears it.
		if((int)_ItemData._EnchantCount == 0) 
			return; 

		_ItemEnchantLabel.text = string.Format("+{0}",_ItemData._EnchantCount.ToString("n0")); 
	}

	void ShowItemLevel() 
	{
		int IndexCount = _LvObj.transform.childCount;  
		for (int i = 0; i < IndexCount; i++ )
		{ 
			_LvObj.transform.GetChild(i).gameObject.SetActive(false); 
		} 

		// Opens the child named after the level; level 3 opens child 3.
		_LvObj.transform.FindChild(_ItemData._Level.ToString()).gameObject.SetActive(true); 
	}

	public void SetBlackSprite() 
	{ 
		_ItemSprite.color = Color.black; 
	}

	public void ReloadItemData() 
	{ 
		// Reloads both the item and its stack count from the inventory by _UniqueID, then redraws
		// with the last icon type.
		_ItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID); 
		_ItemCount = MyUtil.GetInventoryDataWithUniqueID(_UniqueID)._Count;
		SetItemIconWithItemData(_IconType,_ItemData); 
	}
}
