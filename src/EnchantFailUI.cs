using UnityEngine;

public class EnchantFailUI : MonoBehaviour 
{
	private ItemData _ItemData; 
	public GameObject _Slot; 
	public UILabel _ItemNameLabel; 

	public void SetItemData( ItemData ItemData ) 
	{ 
		_ItemData = ItemData; 
		ShowItemSprite(); 
	}

	void ShowItemSprite()
	{ 
		// Clears the old icon so that repeated SetItemData calls replace the icon instead of
		// adding another.
		NGUITools.DestroyChildren(_Slot.transform); 
		GameObject Sprite = SimpleScript.MakeObjectWithParent("Item/ItemIcon",_Slot);
		Sprite.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite,_ItemData); 
		Sprite.GetComponent<ItemIcon>().HideBuffSprite(); 
		_ItemNameLabel.text = MyUtil.GetItemName(_ItemData);
	} 

	public void ReStartEnchant() 
	{ 
        // Opens a fresh enchant screen for the item still selected in the equipment list, then
        // closes the enchant screen that holds this popup.
        BlackSmithUI.Singleton._MainUI.GetComponentInChildren<EquipmentListUI>().TouchSelectItemBtn();
		Destroy(GetComponentInParent<EnchantUI>().gameObject); 
	}
}
