/*
 * Shows one drawn item as an icon with its name and opens the item info UI when touched.
 */
using UnityEngine;

public class GachaSlot : MonoBehaviour {
	public GameObject _Pos;
	public UILabel _Name;

	ItemData _ItemData;
	// Use this for initialization
	void Start () {
	
	}

	public void SetItemData(ItemData ItemData)
	{
		_ItemData = ItemData;
		ShowItemIcon ();
	}

	void ShowItemIcon()
	{
		GameObject _Icon = SimpleScript.MakeObjectWithParent ("Item/ItemIcon", _Pos);
		ItemIcon _IT = _Icon.GetComponent<ItemIcon> ();
		_IT.SetItemIconWithItemData (MyItemIconType.Sprite, _ItemData);
		_IT.HideBuffSprite ();

		// The unique marker stays only for accessory, shield and None items; every other type
		// hides it.
		if (_ItemData._ItemType != MyItemType.Accessori && _ItemData._ItemType != MyItemType.Shield && _ItemData._ItemType != MyItemType.None)
			_IT.HideUnique ();

		_Name.text = MyUtil.GetItemName (_ItemData);
	}

	public void TouchBtn()
	{
		GameObject _InfoUI = SimpleScript.MakeObjectWithParent ("UI/Lobby/ItemInfoUI", MyUtil.GetMainUI ());
		_InfoUI.GetComponent<ItemInfoUI> ().SetItemData (_ItemData);
	}
}
