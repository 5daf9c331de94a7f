/*
 * Lets the player pick a crystal from the inventory for one passive slot of an equipment item,
 * shows the crystal's details and coin cost, and starts the reforge event once the cost is paid.
 * Awake builds a hidden detail panel and a random hint line. SetUniqueID must then be called with
 * the target item and passive index; it fills the crystal list, the target icon and the slot
 * marker. TouchItem stores the chosen crystal and its cost in fields that TouchStartBtn reads
 * later, so a crystal has to be touched before starting.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CrystalListUI : MonoBehaviour {
	public int				_UniqueID;
	public int				_AdditivePassiveIndex;
	public GameObject		_ShadowList;
	public GameObject		_ItemList;
	public GameObject		_DetailUI;
	public GameObject		_InfoLabel;
	public GameObject		_SelectItemSprite;
	
	public UILabel			_TextLabel;
	
	public GameObject		_ItemPos;
	public UILabel			_ItemName;
	
	public GameObject		_HereObj;
	
	GameObject				_ItemDetailInfo;
	
	// 원하는 정령석 Code
	ItemData				_SelectItemData;
	
	public GameObject		_NoItemInfo;
	
	public GameObject		_StartBtn;
	
	public UILabel			_CostLabel;
	ObscuredInt				_Cost;

	void Awake () {
		_ItemDetailInfo	= SimpleScript.MakeObjectWithParent( "UI/Lobby/ItemDetailInfo", _DetailUI.transform.FindChild("Pos").gameObject );
		_ItemDetailInfo.SetActive(false);
		
		ShowRandomText();
	}

	void ShowRandomText () {
		// Random.Range with int arguments excludes the upper bound, so the key ends in 1 through
		// 5.
		string		TextKey		= "Reforge_Item_Text_" + (UnityEngine.Random.Range(0,5)+1).ToString();
		_TextLabel.text = MyUtil.GetLocalizeTextWithKey( TextKey );
	}
	
	public void SetUniqueID ( int UniqueID, int AdditivePassiveIndex ){
		_UniqueID 				= UniqueID;
		_AdditivePassiveIndex	= AdditivePassiveIndex;
		ShowMagicStoneList();
		
		ShowItemIcon();
		
		ShowHereObj();
	}
	
	void ShowHereObj () {
		// The marker child is found by the index written as text, so index 2 shows the child named
		// "2".
		_HereObj.transform.FindChild(_AdditivePassiveIndex.ToString()).gameObject.SetActive(true);
	}
	
	void ShowItemIcon () {
		ItemData		_TempItemData	= MyUtil.GetItemDataWithUniqueID( _UniqueID ); 
		
		GameObject		_ItemObj		= SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos);
		ItemIcon		_ItemIcon		= _ItemObj.GetComponent<ItemIcon>();
		
		_ItemIcon.SetItemIconWithItemData( MyItemIconType.Sprite, _TempItemData );
		_ItemIcon.HideBuffSprite();
		_ItemIcon.HideUnique();
		_ItemName.text	= MyUtil.GetItemName( _TempItemData );
	}
	
	void ShowMagicStoneList () {
		int				inventoryCount		= UserMgr.Singleton._Inventory.Count;
		bool			_NoItem				= true;
		
		// Each inventory entry of type Crystal gets one clickable slot in the item list and one
		// shadow slot, so the two grids keep the same count.
		for ( int i = 0; i<inventoryCount; ++i ){
			InventoryData	_TempInventoryData 	= UserMgr.Singleton._Inventory[i];
			MyItemType				_ItemType			= _TempInventoryData._ItemData._ItemType;
			
			if ( _ItemType == MyItemType.Crystal ){
				_NoItem			= false;
				GameObject		ItemSlotObj		= SimpleScript.MakeObjectWithParent("UI/BlackSmith/ItemSlot", _ItemList);
			
				EventDelegate	TouchItemDelegate	= new EventDelegate( this, "TouchItem" );
				// The slot itself is passed as the delegate's argument, so TouchItem receives the
				// touched slot and reads the ItemIcon under it.
				TouchItemDelegate.parameters[0]		= SimpleScript.MakeNguiParameter( ItemSlotObj, typeof(GameObject) );
				EventDelegate.Add(ItemSlotObj.GetComponent<UIButton>().onClick, TouchItemDelegate);
			
				GameObject			ItemObj			= SimpleScript.MakeObjectWithParent("Item/ItemIcon", ItemSlotObj);
				ItemIcon			_ItemIcon		= ItemObj.GetComponent<ItemIcon>();
				
				_ItemIcon.SetItemIconWithItemData( MyItemIconType.SpriteWithCount, _TempInventoryData._ItemData, _TempInventoryData._Count );
				
				SimpleScript.MakeObjectWithParent( "UI/BlackSmith/ShadowSlot", _ShadowList );
			}
		}
		
		// Sorting runs before the grids are repositioned, so the layout follows the sorted child
		// order.
		ItemSortUniquePoint();
		
		if ( !_NoItem ){
			_NoItemInfo.SetActive(false);
		}
		
		_ShadowList.GetComponent<UIGrid>().Reposition();
		_ItemList.GetComponent<UIGrid>().Reposition();

	}
	
	void ItemSortUniquePoint () {
		List<Transform>		_TransList		= MyUtil.ItemSlotListUniquePointSort( _ItemList.transform );
		
		for ( int i = 0; i<_TransList.Count; ++i){
			// Each transform is moved to its place in the sorted list, which turns that list into
			// the child order under the item list.
			_TransList[i].SetSiblingIndex(i);
		}
		
		_TransList.Clear();
		_TransList	= null;
	}
	
	public void TouchItem ( GameObject Sender ) {
		_SelectItemSprite.SetActive(true);
		_SelectItemSprite.transform.position	= Sender.transform.position;
		
		_InfoLabel.SetActive(false);
		
		_SelectItemData		= Sender.GetComponentInChildren<ItemIcon>()._ItemData;
		_ItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData( _SelectItemData );
		_ItemDetailInfo.SetActive(true);
		
		_StartBtn.GetComponent<UISprite>().alpha = 1f;
		_StartBtn.GetComponent<UIButton>().enabled = true;
		
		ShowCost( _SelectItemData._ItemCode );
	}
	
	public void TouchStartBtn () {
		// 재환 이벤트를 보여준다.
		if ( !UserMgr.Singleton.SubCoin(_Cost) ) return;
		
		// This line is reached only after SubCoin succeeded; when it returns false, nothing is
		// created and the selection stays. The event UI is made under this list's parent and
		// receives the target item, the chosen crystal and the passive index.
		GameObject		_ReforgeEventUI		= SimpleScript.MakeObjectWithParent( "UI/BlackSmith/Reforge/ReforgeEventUI", transform.parent.gameObject );
		
		_ReforgeEventUI.GetComponent<ReforgeEventUI>().SetUniqueIDWithCrystalItemCode( _UniqueID, _SelectItemData, _AdditivePassiveIndex );
		
		MyUtil.AddAchievementValue("Achievement_09");
	}
	
	void ShowCost ( string ItemCode ) {
		// The cost comes from the crystal table row keyed by the crystal's item code. It is shown
		// with group separators, such as 12,000.
		_Cost				= G2U._Crystal_DB.GetRow(ItemCode)._Equip_Cost;
		_CostLabel.text		= _Cost.ToString("n0");
	}
}
