/*
 * A test panel for browsing item codes and creating items. Codes are a type prefix, an underscore
 * and a six-digit number. CheckType and CheckStart step through numbers until the item table has a
 * row, yielding now and then across frames, and ShowItem then redraws the icon and name. MakeItem
 * and MakeManyItem build items at the slider value with the config's maximum buff count and pass
 * them to AddItemToMessage.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TestGetItemUI : MonoBehaviour 
{
	public string[] _ItemType = null;

	public int _CurrentTypeCode = 0;

	public GameObject _ItemIconTarget = null;

	public UILabel _ItemNameLabel = null;

	public GameObject _Loading = null;
	public UILabel _CheckItemCode = null;

	public UISlider _RangeValue = null;

	public int _CurrentNum = 1;

	// Use this for initialization
	void Start () 
	{
		ShowItem();	
	}

	public void ChangeItemType()
	{
		StopCoroutine("CheckType");
		StartCoroutine("CheckType");
	}

	IEnumerator CheckType()
	{
		// Cycles to the next type, wrapping to 0, and restarts at number 1, or at 10101 for
		// Crystal, which makes the first probe Crystal_010101.
		_CurrentTypeCode++;
		_CurrentNum = 1;

		if(_CurrentTypeCode >= _ItemType.Length)
		{
			_CurrentTypeCode = 0;
		}

		if(_ItemType[_CurrentTypeCode] == "Crystal")
		{
			_CurrentNum = 10101;
		}

		while(true)
		{
			// Yields one frame whenever the number is a multiple of 10, spreading the search over
			// frames.
			if(_CurrentNum % 10 == 0)
			{
				yield return null;
			}

			string Check = _ItemType[_CurrentTypeCode] + "_" + _CurrentNum.ToString("000000");
			_CheckItemCode.text = Check;

			if(G2U._Item_DB.GetRow(Check) == null)
			{
				_CurrentNum++;
			
				// For Crystal, the search wraps back to 10101 at 999999.
				if(_CurrentNum >= 999999 && _ItemType[_CurrentTypeCode] == "Crystal")
				{
					_CurrentNum = 10101;
				}
			}
			else
			{
				break;
			}
		}

		ShowItem();
	}

	public void ChangeNum(GameObject sender)
	{
		StopCoroutine("CheckStart");
		StartCoroutine("CheckStart", sender.name);
	}

	/// <summary>
	/// Steps one number in the direction named by the sender object: UP goes up, any other name
	/// goes down. It keeps going until a row exists. Going up wraps from 999999 to 1; going down
	/// stops at 1 even without a row.
	/// </summary>
	IEnumerator CheckStart(string Direction)
	{
		if(Direction == "UP")
		{
			_CurrentNum ++;
		}
		else
		{
			_CurrentNum --;
		}

		while(true)
		{
			// Yields one frame whenever the number is a multiple of 50.
			if(_CurrentNum % 50 == 0)
			{
				yield return null;
			}

			string Check = _ItemType[_CurrentTypeCode] + "_" + _CurrentNum.ToString("000000");
			_CheckItemCode.text = Check;

			if(G2U._Item_DB.GetRow(Check) == null)
			{
				if(Direction == "UP")
				{
					_CurrentNum++;

					if(_CurrentNum >= 999999)
					{
						_CurrentNum = 1;
					}
				}
				else
				{
					_CurrentNum--;

					if(_CurrentNum <= 1)
					{
						_CurrentNum = 1;
						break;
					}
				}
			}
			else
			{
				break;
			}
		}

		ShowItem();
	}

	public void ShowItemInfo()
	{
		GameObject ItemInfoUI = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemInfoUI", MyUtil.GetMainUI());

		string ItemCode = _ItemType[_CurrentTypeCode] + "_" + _CurrentNum.ToString("000000");
		ItemData NewItemData = MyUtil.MakeNewItemData(ItemCode, _RangeValue.value);
		NewItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
		ItemInfoUI.GetComponent<ItemInfoUI>().SetItemData(NewItemData);
	}

	public void DestroyUI()
	{
		Destroy(gameObject);
	}

	void ShowItem()
	{
		string Code = _ItemType[_CurrentTypeCode] + "_" + _CurrentNum.ToString("000000");

		// Previous icons are cleared first so that only the current item's icon remains.
		NGUITools.DestroyChildren(_ItemIconTarget.transform);
		_CheckItemCode.text = Code;

		GameObject ItemIcon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemIconTarget);

		ItemData NewItemData = MyUtil.MakeNewItemData(Code, _RangeValue.value);
		ItemIcon.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite, NewItemData);

		_ItemNameLabel.text = MyUtil.GetItemName(Code);
	}

	public void MakeManyItem()
	{
		string Code = _ItemType[_CurrentTypeCode] + "_" + _CurrentNum.ToString("000000");
		MyItemType MIT = MyUtil.GetItemTypeWithItemCode(Code);

		// Accessori, Crystal, Shield and None types are skipped. Other types get 100 items, each
		// built by its own MakeNewItemData call.
		if(MIT == MyItemType.Accessori ||
			MIT == MyItemType.Crystal ||
			MIT == MyItemType.Shield ||
			MIT == MyItemType.None ||
			false)
		{
			return;
		}

		for(int i = 0; i < 100; i++)
		{
			ItemData NewItemData = MyUtil.MakeNewItemData(Code, _RangeValue.value);
			NewItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
			UserMgr.Singleton.AddItemToMessage(NewItemData, 1);
		}

		MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide,"TEST_아이템을 우편함에 넣었다.");
	}

	public void MakeItem()
	{
		string Code = _ItemType[_CurrentTypeCode] + "_" + _CurrentNum.ToString("000000");
		ItemData NewItemData = MyUtil.MakeNewItemData(Code, _RangeValue.value);
		NewItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
		UserMgr.Singleton.AddItemToMessage(NewItemData, 1);

		MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide,"TEST_아이템을 우편함에 넣었다.");
	}
}
