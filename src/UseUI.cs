/*
 * Item detail popup keyed by an inventory unique ID; SetUniqueID fills in the icon, name, count
 * and description. The popup destroys itself when the inventory has no entry for the ID. UseItem
 * applies a consumable by its item code, using the item table's _Etc_Value as the amount. The
 * effect is coins, cash, a fixed item, or a random box drawn through gacha. Afterwards it calls
 * RemoveItem, reloads, saves and re-sorts the inventory view, and refreshes the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UseUI : MonoBehaviour
{
	private int _UniqueID;

	public GameObject _ItemPos;

	public UILabel _NameLabel;

	public UILabel _ItemCountLabel;

	public UILabel _InfoLabel;

	private void Start()
	{
	}

	public void SetUniqueID(int UniqueID)
	{
		this._UniqueID = UniqueID;
		this.ShowItemSprite();
		this.ShowItemName();
		this.ShowItemCount();
		this.ShowItemInfo();
	}

	private void ShowItemSprite()
	{
		GameObject iconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", this._ItemPos, false);
		ItemData itemDataWithUniqueID = MyUtil.GetItemDataWithUniqueID(this._UniqueID);
		iconObj.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite, itemDataWithUniqueID);
	}

	private void ShowItemInfo()
	{
		this._InfoLabel.text = MyUtil.GetItemInfo(MyUtil.GetItemDataWithUniqueID(this._UniqueID));
	}

	private void ShowItemName()
	{
		this._NameLabel.text = MyUtil.GetItemName(this._UniqueID);
	}

	private void ShowItemCount()
	{
		InventoryData inventoryDataWithUniqueID = MyUtil.GetInventoryDataWithUniqueID(this._UniqueID);
		if (inventoryDataWithUniqueID == null)
		{
			GameObject.Destroy(base.gameObject);
		}
		else
		{
			this._ItemCountLabel.text = inventoryDataWithUniqueID._Count.ToString("n0");
		}
	}

	public void UseItem()
	{
		ItemData itemDataWithUniqueID = MyUtil.GetItemDataWithUniqueID(this._UniqueID);
		// The same amount means coins, cash, or a count of the fixed item, depending on the
		// branch.
		int amount = (int)G2U._Item_DB.GetRow(itemDataWithUniqueID._ItemCode)._Etc_Value;
		if (itemDataWithUniqueID._ItemType == MyItemType.Consume)
		{
			if (itemDataWithUniqueID._ItemCode.Equals("Item_000101") || itemDataWithUniqueID._ItemCode.Equals("Item_000102"))
			{
				UserMgr.Singleton.AddCoin(amount);
				this.ShowResult("Coin", amount);
			}
			else if (itemDataWithUniqueID._ItemCode.Equals("Item_000201") || itemDataWithUniqueID._ItemCode.Equals("Item_000202"))
			{
				// Branches that add inventory items check for a free slot first and return before
				// anything is removed, so a full inventory keeps the used item.
				if (!this.CheckInventoryEmptySlot())
				{
					return;
				}
				UserMgr.Singleton.AddItemToInventory("Item_000510", amount);
				this.ShowResult("Item_000510", amount);
			}
			else if (itemDataWithUniqueID._ItemCode.Equals("Item_000301") || itemDataWithUniqueID._ItemCode.Equals("Item_000302"))
			{
				UserMgr.Singleton.AddCash(amount);
				this.ShowResult("Cash", amount);
			}
			else if (itemDataWithUniqueID._ItemCode.Equals("Item_000401") || itemDataWithUniqueID._ItemCode.Equals("Item_000402") || itemDataWithUniqueID._ItemCode.Equals("Item_000403"))
			{
				if (!this.CheckInventoryEmptySlot())
				{
					return;
				}
				// Each of these box codes draws one gacha result and builds it with the normal
				// quality range.
				this.OpenItemBoxTypeA(itemDataWithUniqueID._ItemCode);
			}
			else if (itemDataWithUniqueID._ItemCode.Equals("Item_000600"))
			{
				if (!this.CheckInventoryEmptySlot())
				{
					return;
				}
				// Range(0, 30) yields 0..29, so percent is 1..30 and the range passed on is
				// 0.01..0.30.
				int percent = UnityEngine.Random.Range(0, 30) + 1;
				this.OpenItemBoxTypeAA(itemDataWithUniqueID._ItemCode, (float)percent * 0.01f);
			}
		}
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", MyUtil.GetMainUI(), false);
		// Removal comes after the effect, then the reload, save and sort; ShowItemCount then
		// closes the popup if no inventory data remains for this ID.
		UserMgr.Singleton.RemoveItem(this._UniqueID);
		MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().ReloadItemList();
		UserMgr.Singleton.SaveUserData();
		MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().StartSort("Current");
		this.ShowItemCount();
		MyAudioMgr.instance.PlaySound("GetItem");
	}

	private bool CheckInventoryEmptySlot()
	{
		// Zero or fewer free slots shows a red alert and blocks the use.
		if (MyUtil.GetInventoryEmptySlot() <= 0)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoInven_01", new object[0]);
			return false;
		}
		return true;
	}

	private void OpenItemBoxTypeA(string ItemCode)
	{
		// The box row's _Name_SpriteName is used as the gacha code; one result is drawn and only
		// its first entry is used.
		string gachaCode = G2U._Item_DB.GetRow(ItemCode)._Name_SpriteName;
		List<string> itemListRandomBox = MyUtil.RunMyGacha(gachaCode, 1);
		ItemData itemData = MyUtil.MakeNewItemData(itemListRandomBox[0], (float)MyUtil.GetMakeItemNormalRange());
		UserMgr.Singleton.AddItemToInventory(itemData, 1);
		this.ShowResult(itemData);
	}

	private void OpenItemBoxTypeAA(string ItemCode, float Range)
	{
		string gachaCode = G2U._Item_DB.GetRow(ItemCode)._Name_SpriteName;
		List<string> itemListRandomBox = MyUtil.RunMyGacha(gachaCode, 1);
		// Unlike TypeA, the quality range comes from the caller rather than
		// GetMakeItemNormalRange.
		ItemData itemData = MyUtil.MakeNewItemData(itemListRandomBox[0], Range);
		UserMgr.Singleton.AddItemToInventory(itemData, 1);
		this.ShowResult(itemData);
	}

	private void OpenItemBoxTypeB(string ItemCode)
	{
		string gachaCode = G2U._Item_DB.GetRow(ItemCode)._Name_SpriteName;
		List<string> itemListRandomBox = MyUtil.RunMyGacha(gachaCode, 1);
		// The result has the form code(range): the text before '(' is the item code, and the text
		// after it, minus ')', goes to RangeConvertToInt for the count.
		string itemCode = itemListRandomBox[0].Split(new char[]
		{
			'('
		})[0];
		string countRange = itemListRandomBox[0].Split(new char[]
		{
			'('
		})[1];
		countRange = countRange.Replace(")", string.Empty);
		int count = SimpleScript.RangeConvertToInt(countRange);
		ItemData itemData = MyUtil.MakeNewItemData(itemCode, (float)MyUtil.GetMakeItemNormalRange());
		UserMgr.Singleton.AddItemToInventory(itemData, count);
		this.ShowResult(itemData);
	}

	private void ShowResult(string sender, int Count)
	{
		GameObject getItemUIObj = SimpleScript.MakeObjectWithParent("UI/Lobby/GetItemUI", MyUtil.GetMainUI(), false);
		// "Cash" and "Coin" are currency labels; any other sender is treated as an item code.
		if (sender.Equals("Cash") || sender.Equals("Coin"))
		{
			getItemUIObj.GetComponent<GetItemUI>().SetCashAndCoin(sender, Count);
		}
		else
		{
			getItemUIObj.GetComponent<GetItemUI>().SetItemCode(sender, Count);
		}
	}

	private void ShowResult(ItemData ResultItemData)
	{
		GameObject getItemUIObj = SimpleScript.MakeObjectWithParent("UI/Lobby/GetItemUI", MyUtil.GetMainUI(), false);
		getItemUIObj.GetComponent<GetItemUI>().SetItemData(ResultItemData);
	}
}
