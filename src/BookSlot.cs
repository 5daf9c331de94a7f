/*
 * Draws one equipment book entry as an item icon, without unique or additive passive markers, plus
 * its name; the entry is revealed only if the item code is in the user's equipment book list.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BookSlot : MonoBehaviour {
	
	ItemData 	_ItemData;
	
	public GameObject _ItemPos;
	
	public UILabel _Name;
	
	void Start () {
	}
	
	public void SetItemData(ItemData MyItemData) {
		_ItemData = MyItemData;
		bool IsInBook = SimpleScript.FindList<ObscuredString>(UserMgr.Singleton._EquipmentBookList, (ObscuredString)MyItemData._ItemCode);
		ShowItem(IsInBook);
	}
	
	void ShowItem(bool IsInBook) {
		GameObject NewItem = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos);
		ItemIcon PosItemIcon = NewItem.GetComponent<ItemIcon>();
		PosItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);
		PosItemIcon.HideUnique();
		PosItemIcon.HideAdditivePassiveIcon();
		_Name.text = MyUtil.GetItemName(_ItemData);
		// Items not yet in the book get a black sprite and "???" in place of the name.
		if (IsInBook == false) {
			PosItemIcon.SetBlackSprite();
			_Name.text = "???";
		}
	}
}
