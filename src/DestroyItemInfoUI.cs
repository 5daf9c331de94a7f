/*
 * Previews what destroying an item yields: each slot in _SlotList gets a fresh icon and a name
 * label for the same piece code, read from the item's table row, with a different count per slot.
 */
using UnityEngine;

public class DestroyItemInfoUI : MonoBehaviour 
{
	public string _ItemCode; 
	public GameObject[] _SlotList; 
	
	public void SetItemCode( string ItemCode ) 
	{
		_ItemCode = ItemCode; 
		ShowDestroyGetItem(); 
	}

	void ShowDestroyGetItem() 
	{ 
		string pieceCode = G2U._Item_DB.GetRow(_ItemCode)._DestroyGetItem; 

		for(int i = 0; i < _SlotList.Length; i++) 
		{
			// Slot i reads index i of the config list, so that list needs at least as many entries
			// as there are slots.
			int pieceCount = MyUtil.GetConfigDB()._Destroy_Get_Piece[i]; 

			Transform t = _SlotList[i].transform.FindChild("Item"); 
			NGUITools.DestroyChildren(t); 

			GameObject Icon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", t.gameObject); 
			Icon.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.SpriteWithCount,pieceCode,pieceCount); 

			UILabel nameLabel = _SlotList[i].transform.FindChild("Name").GetComponent<UILabel>(); 
			nameLabel.text = MyUtil.GetItemName(pieceCode); 
		}	
	}
}
