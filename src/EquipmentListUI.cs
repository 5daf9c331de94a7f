/*
 * Lists the player's equipment for one blacksmith mode, chosen by the _Type string, lets the
 * player pick an item and then opens the screen for that mode. Start shows a random NPC line and
 * calls ShowEquipmentItemList, which first calls ResetUI to clear any earlier selection and then
 * rebuilds the slots from the inventory. TouchItem stores the picked item's data and unique ID in
 * fields, and TouchSelectItemBtn reads them to open the enchant, reforge, revalue or evolution
 * screen. In BlackSmithEquipment mode each pick is also passed to a BlackSmithInfoUI on the same
 * object. ShowEvolInfoUI fills a table of level and enchant requirements from the evolution data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipmentListUI : MonoBehaviour {
	/// <summary>
	/// Compared as exact text with "Reforge", "Enchant", "Revalue", "Evolution" and
	/// "BlackSmithEquipment". Any other value still lists items, but the select button then opens
	/// nothing.
	/// </summary>
	public string		_Type;
	/// <summary>
	/// Set to -1 by ResetUI, meaning no item is picked.
	/// </summary>
	int					_SelectUniqueID;
	ItemData			_SelectItemData;
	
	public GameObject	_DetailUI;
	public GameObject	_InfoLabel;
	public GameObject	_ShadowList;
	public GameObject	_ItemList;
	
	GameObject			_ItemDetailInfo;
	
	public GameObject	_SelectItemBtn;
	
	public GameObject	_NoItemInfo;
	
	public GameObject	_SelectItemSprite;
	
	void Awake () {
		_ItemDetailInfo	= SimpleScript.MakeObjectWithParent( "UI/Lobby/ItemDetailInfo", _DetailUI.transform.FindChild("Pos").gameObject );
		_ItemDetailInfo.SetActive(false);
		
		_InfoLabel.SetActive(true);
	}

	void Start () {
		string		TextKey		= string.Empty;
		
		// Only these three modes pick an NPC line, numbered 1 through 4. For the other modes the
		// key stays empty and no talk starts.
		if ( _Type.Equals("Reforge") ){
			TextKey	= "Reforge_Text_" + (UnityEngine.Random.Range(0,4)+1).ToString();
		}
		else if ( _Type.Equals("Enchant") ){
			TextKey	= "Enchant_Text_" + (UnityEngine.Random.Range(0,4)+1).ToString();
		}
		else if ( _Type.Equals("Revalue") ){
			TextKey = "Revalue_Text_" + (UnityEngine.Random.Range(0,4)+1).ToString();
		}
		
		if ( !TextKey.Equals(string.Empty) ){
			BlackSmithUI.Singleton.NpcTalkStart( TextKey );
		}
		
		ShowEquipmentItemList();
	}
	
	public void ShowEquipmentItemList () {
		ResetUI();
		
		// Old slots are destroyed first, so calling this method again rebuilds the list instead of
		// adding to it.
		NGUITools.DestroyChildren(_ItemList.transform);

		NGUITools.DestroyChildren(_ShadowList.transform);		
		
		int				inventoryCount		= UserMgr.Singleton._Inventory.Count;
		bool			_NoItem				= true;
		
		for ( int i = 0; i<inventoryCount; ++i ){
			InventoryData	_TempInventoryData 	= UserMgr.Singleton._Inventory[i];
			MyItemType				_ItemType			= _TempInventoryData._ItemData._ItemType;
			// Weapons, accessories and shields are listed; Evolution mode skips accessories.
			if ( _ItemType == MyItemType.Weapon || _ItemType == MyItemType.Accessori || _ItemType == MyItemType.Shield){
				if ( _Type.Equals("Evolution") && _ItemType == MyItemType.Accessori ) continue;
				
				_NoItem			= false;
				GameObject		ItemSlotObj		= SimpleScript.MakeObjectWithParent("UI/BlackSmith/ItemSlot", _ItemList);
				
				EventDelegate	TouchItemDelegate	= new EventDelegate( this, "TouchItem" );
				TouchItemDelegate.parameters[0]		= SimpleScript.MakeNguiParameter( ItemSlotObj, typeof(GameObject) );
				EventDelegate.Add(ItemSlotObj.GetComponent<UIButton>().onClick, TouchItemDelegate);
				
				GameObject			ItemObj			= SimpleScript.MakeObjectWithParent("Item/ItemIcon", ItemSlotObj);
				ItemIcon			_ItemIcon		= ItemObj.GetComponent<ItemIcon>();
				// The unique ID is stored on the icon because TouchItem reads it back from there.
				_ItemIcon.SetUniqueID( _TempInventoryData._UniqueId );
				
				_ItemIcon.SetItemIconWithItemData( MyItemIconType.Sprite, _TempInventoryData._ItemData );
				
				// In BlackSmithEquipment mode, an item that CheckEquipItem reports for its unique
				// ID is still listed, but it is dimmed and its slot is made unclickable.
				if ( _Type.Equals("BlackSmithEquipment") ){
					if ( MyUtil.CheckEquipItem( _TempInventoryData._UniqueId ) ){
						_ItemIcon.HalfHide();
						ItemSlotObj.GetComponent<UIButton>().enabled	= false;
					}
				}
				
				SimpleScript.MakeObjectWithParent( "UI/BlackSmith/ShadowSlot", _ShadowList );
			}
		}
		
		// The no-item notice is hidden only when at least one slot was made; ResetUI turned it on
		// at the start.
		if ( !_NoItem ){
			_NoItemInfo.SetActive(false);
		}
		
		ItemSortUniquePoint();
		
		_ItemList.GetComponent<UIGrid>().Reposition();
		_ShadowList.GetComponent<UIGrid>().Reposition();
	}
	
	void ItemSortUniquePoint () {
		// The order returned by ItemSlotListUniquePointSort becomes the sibling order, and the
		// caller repositions the grids afterwards.
		List<Transform>		_TransList		= MyUtil.ItemSlotListUniquePointSort( _ItemList.transform );
		
		for ( int i = 0; i<_TransList.Count; ++i){
			_TransList[i].SetSiblingIndex(i);
		}
		
		_TransList.Clear();
		_TransList	= null;
	}
	
	void ResetUI () {
		_NoItemInfo.SetActive(true);
		
		_SelectItemBtn.GetComponent<UIButton>().enabled = false;
		_SelectItemBtn.GetComponent<UISprite>().alpha	= 0.25f;
		
		// The coroutine repeats the dim and disable one frame later, so the select button ends up
		// off even if its state changes during this frame.
		StartCoroutine( "HalfHideBtn" );
		
		_SelectItemSprite.SetActive(false);
		// With the data cleared, TouchSelectItemBtn does nothing until another item is touched.
		_SelectItemData		= null;
		_SelectUniqueID		= -1;
		
		_ItemDetailInfo.SetActive(false);
		_InfoLabel.SetActive(true);
	}
	
	IEnumerator HalfHideBtn () {
		yield return null;
		_SelectItemBtn.GetComponent<UIButton>().enabled = false;
		_SelectItemBtn.GetComponent<UISprite>().alpha	= 0.25f;
	}
	
	/// <summary>
	/// Called through the slot's click delegate with the slot object; the icon under the slot
	/// supplies both the item data and the unique ID.
	/// </summary>
	public void TouchItem ( GameObject sender ) {
		_SelectItemBtn.GetComponent<UISprite>().alpha	= 1f;
		_SelectItemBtn.GetComponent<UIButton>().enabled	= true;
		
		_SelectItemSprite.SetActive(true);
		_SelectItemSprite.transform.position	= sender.transform.position;
		
		_SelectItemData		= sender.GetComponentInChildren<ItemIcon>()._ItemData;
		_SelectUniqueID		= sender.GetComponentInChildren<ItemIcon>()._UniqueID;
		_ItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData( _SelectItemData );
		_ItemDetailInfo.SetActive(true);
		
		_InfoLabel.SetActive(false);
		
		if ( _Type.Equals( "BlackSmithEquipment" ) ){
			// BlackSmithInfoUI returns true when it refuses the item or unpicks one already
			// picked: the selection display is then cleared and the slot's Select mark hidden.
			// When it adds the item (false) the mark is shown.
			bool	_Unpicked	=  GetComponent<BlackSmithInfoUI>().SetUniqueID( _SelectUniqueID );
			
			if ( _Unpicked ){
				_SelectItemSprite.SetActive(false);
				_ItemDetailInfo.SetActive(false);
				
				_InfoLabel.SetActive(true);
				
				// The Select mark is a child named Select on the touched slot, so each slot keeps
				// its own mark.
				sender.transform.FindChild("Select").gameObject.SetActive(false);
			}
			else {
				sender.transform.FindChild("Select").gameObject.SetActive(true);
			}
		}
	}
	
	public void TouchSelectItemBtn () {
		if ( _SelectItemData != null ) {
			if ( _Type.Equals("Enchant") ){
				GameObject		EnchantDetailUI		= SimpleScript.MakeObjectWithParent("UI/BlackSmith/EnchantDetailUI", BlackSmithUI.Singleton._MainUI );
				EnchantDetailUI.GetComponent<EnchantUI>().SetItemData( _SelectItemData, _SelectUniqueID );
			}
			else if ( _Type.Equals("Reforge") ){
				// Items at level 2 or lower are refused with an alert, so level 3 is the lowest
				// level that can be reforged.
				if ( _SelectItemData._Level <= 2 ){
					MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Reforege_Err_1");
					return;
				}
				
				GameObject		ReforgeSelectItemUI		= SimpleScript.MakeObjectWithParent("UI/BlackSmith/Reforge/ReforgeSelectItemUI", gameObject );
				ReforgeSelectItemUI.GetComponent<ReforgetSelectItemUI>().SetUniqueID( _SelectUniqueID );
			}
			else if ( _Type.Equals("Revalue") ){
				GameObject		RevalueDetailUI		= SimpleScript.MakeObjectWithParent("UI/BlackSmith/RevalueDetailUI", BlackSmithUI.Singleton._MainUI );
				RevalueDetailUI.GetComponent<RevalueDetailUI>().SetUniqueID( _SelectUniqueID );
			}
			else if ( _Type.Equals("Evolution") ){
				if ( _SelectItemData._ItemType == MyItemType.Accessori ) return;
				
				// The row key joins the item type's enum name and the level, so a level 3 weapon
				// looks up Weapon_Lv_3. When no row exists, nothing happens.
				var				_EvolRow		= G2U._Evolution_DB.GetRow( _SelectItemData._ItemType + "_Lv_" + _SelectItemData._Level);
				if ( _EvolRow == null ) return;
				ObscuredInt		_NeedEnchant	= _EvolRow._Need_Enchant_Value;
				// If the required value is 5, an item with 4 enchants gets the alert showing 5 and
				// stays on this list.
				if ( _SelectItemData._EnchantCount < _NeedEnchant ){ // Enchant 수치가 부족합니다.
					MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Evol_01", _NeedEnchant.ToString() );
					return;
				}
				
				GameObject		EvolutionDetailUI		= SimpleScript.MakeObjectWithParent("UI/BlackSmith/Evolution/EvolutionDetailUI", BlackSmithUI.Singleton._MainUI );
				EvolutionDetailUI.GetComponent<EvolutionDetailUI>().SetUniqueID( _SelectUniqueID );
				
				// Only Evolution destroys this list after opening its screen; the other modes
				// leave it in place.
				Destroy( gameObject );
			}
		}
	}
	
	public void ShowEvolInfoUI () {
		// Child names act as data here. Under UI/LvInfo, each name is appended to Item_Lv to get
		// the level text. Under UI/EnchantInfo, each name completes a Weapon_Lv_ key, so only
		// weapon rows feed the enchant column.
		Transform		_TempInfoUI		= transform.FindChild("InfoUI");
		
		_TempInfoUI.gameObject.SetActive(true);
		
		Transform		_TempLvInfo		= _TempInfoUI.FindChild("UI/LvInfo");
		
		for ( int i = 0; i<_TempLvInfo.GetChildCount(); ++i ){
			GameObject		_TempUI		= _TempLvInfo.GetChild( i ).gameObject;
			string			_LvText	= MyUtil.GetLocalizeTextWithKey(  "Item_Lv" + _TempUI.name );
			
			_TempUI.GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey( "Info_Evol_01", _LvText);
		}
		
		Transform		_TempEnchant	= _TempInfoUI.FindChild("UI/EnchantInfo");
		
		for ( int i = 0; i<_TempEnchant.GetChildCount(); ++i ){
			GameObject		_TempUI		= _TempEnchant.GetChild( i ).gameObject;
			
			if ( G2U._Evolution_DB.GetRow("Weapon_Lv_" + _TempUI.name) != null ){
				ObscuredInt		_NeedEnchant	= G2U._Evolution_DB.GetRow("Weapon_Lv_" + _TempUI.name)._Need_Enchant_Value;
				_TempUI.GetComponent<UILabel>().text	= MyUtil.GetLocalizeTextWithKey( "Info_Evol_02", _NeedEnchant.ToString());
			}
			else {
				// A level with no evolution row shows Coming Soon at half alpha.
				_TempUI.GetComponent<UILabel>().text	= "Coming Soon";
				_TempUI.GetComponent<UILabel>().alpha	= 0.5f;
			}
		}
	}
}
