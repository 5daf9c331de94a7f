/*
 * Shows one equipped potion or skill icon for a character and turns taps into use actions. A title
 * slot with more than one item equipped expands its list on the first tap through UseItemMgr.
 * Every other tap uses the item at _Index.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class UseItemSlot : MyClass {
	
	public UseItemSlotType _Type;
	public int _Index;
	public bool _IsTitle;
	
	public GameObject _BackSprite;
	
	UseItemMgr _UIM;
	CharData _CharData;
	
	/// <summary>
	/// Hides the background to mark this slot as the head of its list.
	/// </summary>
	public void SetTitle() {
		_IsTitle = true;
		_BackSprite.SetActive(false);
	}
	
	/// <summary>
	/// Must be called before ShowItemIcon or TouchItemIcon can work, because it sets the character
	/// data and the UseItemMgr found in the parents.
	/// </summary>
	public void SetEquipItemIndex(CharData CharData, UseItemSlotType Type, int Index) {
		
		_CharData = CharData;
		_Type = Type;
		_Index = Index;
		_UIM = GetComponentInParent<UseItemMgr>();
		
		ShowItemIcon();
	}
	
	void ShowItemIcon() {
		
		// Every type other than HpPotion reads the skill list, and _Index must be a valid position
		// in the chosen list.
		List<ObscuredString> _TargetList = null;
		if(_Type == UseItemSlotType.HpPotion)
			_TargetList = _CharData._Equip_Potion;
		else
			_TargetList = _CharData._Equip_Skill;
		
		string _ItemCode = _TargetList[_Index];
		ItemIcon _Icon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _gameObject).GetComponent<ItemIcon>();
		_Icon.SetItemIconWithItemCode(MyItemIconType.Sprite, _ItemCode);
	}
	
	public void TouchItemIcon() {
		
		if(_Type == UseItemSlotType.HpPotion) {
			// After the first tap clears _IsTitle, later taps on the title slot use its item. With
			// only one item equipped, the first tap uses it at once.
			if(_CharData._Equip_Potion.Count > 1 && _IsTitle) {
				_IsTitle = false;
				_UIM.ShowHpList();
			} else {
				_UIM.UsePotion(_Index);
			}
		}
		
		if(_Type == UseItemSlotType.Skill) {
			if(_CharData._Equip_Skill.Count > 1 && _IsTitle) {
				_IsTitle = false;
				_UIM.ShowSkillList();
			} else {
				_UIM.UseSkill(_Index);
			}
		}
	}
}
