/*
 * Lets the player merge a stack of one inventory item into another item. SetItemData must be
 * called first: it loads the owned count, the per-merge price, the result code and the items
 * needed per merge, and it closes the panel if the item has no merge result. The plus and minus
 * handlers, and held buttons through the Auto coroutines, change _MergeCount. ShowCount recomputes
 * the total items needed and _Cost, which StartMerge later charges. StartMerge spends the coins
 * and items, spawns MergeEffectUI from the two slot objects, counts one quest use per merge, then
 * closes the panel and saves.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MergeItemUI : MyClass
{
	private ItemData _ItemData;

	private int _UniqueID;

	private ObscuredInt _ItemMergeCost;
	private ObscuredInt _Cost;
	public GameObject _BeforeUI;
	public GameObject _AfterUI;

	private ObscuredInt _NeedItemCount;
	public UILabel _TotalNeedItemCount;
	public int _MergeCount;
	public UILabel[] _MergeCountLabel;

	public UILabel _CostLabel;

	public int _CurrentItemCount;
	public UILabel _CurentItemCountLabel;

	private string _MergeResultItemCode;

	/// <summary>
	/// Seconds between repeated steps while a button is held: 0.08 until SpeedUP drops it to 0.01.
	/// </summary>
	float _RepeatDelay = 0.08f;

	private void Start()
	{
	}

	public void TouchItemIcon(GameObject sender)
	{
		ItemData ItemData = null;
		// Any other sender name leaves ItemData null when it is passed to ItemInfoUI.
		if (sender.name.Equals("Before"))
			ItemData = _ItemData;
		else if (sender.name.Equals("After"))
			ItemData = MyUtil.MakeNewItemData(_MergeResultItemCode);

		GameObject _ItemInfoObj = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemInfoUI", LobbyMainUI.Singleton._MainUI.gameObject);
		_ItemInfoObj.GetComponent<ItemInfoUI>().SetItemData(ItemData);
	}

	public void SetItemData(ItemData ItemData, int UniqueID)
	{
		_UniqueID = UniqueID;
		_CurrentItemCount = (int)MyUtil.GetInventoryDataWithUniqueID(_UniqueID)._Count;
		_CurentItemCountLabel.text = _CurrentItemCount.ToString("n0");

		_MergeCount = 1;

		_ItemData = ItemData;
		// Coin price of one merge. ShowCount multiplies it by _MergeCount.
		_ItemMergeCost = G2U._Item_DB.GetRow(_ItemData._ItemCode)._MergePrice;
		Google2u.Item_DbRow ItemRow = G2U._Item_DB.GetRow(ItemData._ItemCode);

		ShowItemInfo(_BeforeUI, _ItemData._ItemCode);

		_MergeResultItemCode = ItemRow._MergeResult;
		// Source items consumed per result item made.
		_NeedItemCount = ItemRow._NeedMergeCount;

		// An empty result code means this item cannot be merged.
		if (!CheckMergetItem())
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "Merge_Err_01");
			Destroy(this.gameObject);
			return;
		}

		ShowItemInfo(_AfterUI, _MergeResultItemCode);
		ShowCount();
	}

	bool CheckMergetItem()
	{
		if (_MergeResultItemCode == string.Empty)
			return false;

		return true;
	}

	void ShowItemInfo(GameObject UI, string ItemCode)
	{
		GameObject Slot = UI.transform.FindChild("Slot").gameObject;
		NGUITools.DestroyChildren(Slot.transform);

		GameObject ItemIcon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", Slot);
		ItemIcon.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, ItemCode);

		GameObject Name = UI.transform.FindChild("Name").gameObject;
		Name.GetComponent<UILabel>().text = MyUtil.GetItemName(ItemCode);
	}

	public void MergeCountPlus()
	{
		_MergeCount++;
		// Example: owning 10 with 3 needed per merge, going from 3 to 4 needs 12, so the count
		// becomes 10 / 3 = 3. The floor of 1 keeps the count at 1 even when fewer than 3 are
		// owned.
		if (_CurrentItemCount < (_MergeCount * _NeedItemCount))
		{
			_MergeCount = _CurrentItemCount / _NeedItemCount;
			_MergeCount = Mathf.Max(_MergeCount, 1);
		}

		ShowCount();
	}

	public void MergeCountMinus()
	{
		_MergeCount--;
		_MergeCount = Mathf.Max(_MergeCount, 1);
		ShowCount();
	}

	void ShowCount()
	{
		for (int i = 0; i < _MergeCountLabel.Length; ++i)
			_MergeCountLabel[i].text = _MergeCount.ToString("n0");

		_TotalNeedItemCount.text = (_MergeCount * _NeedItemCount).ToString("n0");

		// Example: 3 merges at a price of 500 gives 1500.
		_Cost = _MergeCount * _ItemMergeCost;
		_CostLabel.text = _Cost.ToString("n0");

		// Red can only show at the floor of 1, when even one merge needs more items than are
		// owned.
		if (_CurrentItemCount < (_MergeCount * _NeedItemCount))
			_CurentItemCountLabel.color = Color.red;
		else
			_CurentItemCountLabel.color = Color.white;
	}

	public void BtnRelease(GameObject sender)
	{
		// Stopping by string only works because these coroutines were started by string. Resetting
		// _RepeatDelay keeps the next hold from starting fast.
		StopCoroutine("SpeedUP");
		_RepeatDelay = 0.08f;

		StopCoroutine("AutoPlus");
		StopCoroutine("AutoMinus");
	}

	/// <summary>
	/// Any sender not named "PlusBtn" starts AutoMinus.
	/// </summary>
	public void BtnPress(GameObject sender)
	{
		if (sender.name.Equals("PlusBtn"))
			StartCoroutine("AutoPlus");
		else
			StartCoroutine("AutoMinus");
	}

	IEnumerator AutoMinus()
	{
		// Nothing repeats until the button has been held 0.35 s. After a further 2 s, SpeedUP
		// shortens the step delay. The loop runs until BtnRelease stops it.
		yield return new WaitForSeconds(0.35f);
		StartCoroutine("SpeedUP");

		while (true)
		{
			MergeCountMinus();
			yield return new WaitForSeconds(_RepeatDelay);
		}
	}

	IEnumerator AutoPlus()
	{
		yield return new WaitForSeconds(0.35f);
		StartCoroutine("SpeedUP");

		while (true)
		{
			MergeCountPlus();
			yield return new WaitForSeconds(_RepeatDelay);
		}
	}

	IEnumerator SpeedUP()
	{
		yield return new WaitForSeconds(2.0f);
		_RepeatDelay = 0.01f;
	}

	public void StartMerge()
	{
		// Needed because the count floor of 1 can leave a selection larger than the owned stack.
		if (_CurrentItemCount < (_MergeCount * _NeedItemCount))
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_05");
			return;
		}

		// If the coins cannot be taken, the method returns before any items are removed or added.
		bool Result = UserMgr.Singleton.SubCoin((int)_Cost);
		if (!Result)
			return;

		UserMgr.Singleton.RemoveItem(_ItemData._ItemCode, (_MergeCount * _NeedItemCount));
		UserMgr.Singleton.AddItemToInventory(_MergeResultItemCode, _MergeCount);

		GameObject MergeEffect = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/MergeEffectUI", MyUtil.GetMainUI());
		GameObject BeforeIcon = _BeforeUI.transform.FindChild("Slot").gameObject;
		GameObject AfterIcon = _AfterUI.transform.FindChild("Slot").gameObject;
		// The whole Slot objects are passed, and MergeEffectUI clones them with their ItemIcon
		// children.
		MergeEffect.GetComponent<MergeEffectUI>().SetItem(BeforeIcon, AfterIcon, _MergeCount);

		for (int i = 0; i < _MergeCount; ++i)
			MyUtil.CheckQuestCode(MyQuestCode.Use_Merge_01);

		Destroy(_gameObject);
		// Saves only after the coin, item and quest updates above.
		UserMgr.Singleton.SaveUserData();
	}
}
