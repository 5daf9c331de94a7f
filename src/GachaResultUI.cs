/*
 * Lists the drawn items as slots and reports the best one by unique point to ActionAlarm. For
 * multi-item draws, one bonus draw is offered before the done button appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaResultUI : MonoBehaviour {
	List<ItemData> _ItemDataList;

	public GameObject _Grid;

	public GameObject _DoneBtn;
	public GameObject _BonusBtn;

	// Use this for initialization
	public void SetItemDataList(List<ItemData> ItemDataList)
	{
		_ItemDataList = ItemDataList;
		ShowItemList ();
	}

	public void GetBonus()
	{
		//1개 추가.
		string _ResultCode = MyUtil.RunMyGacha ("Gacha_01", 1) [0];

		string _Range = MyUtil.GetConfigDB()._GachaEquipment_Range;
		// Scaled without adding 1: a range value of 49 gives 0.49.
		float _Value = SimpleScript.RangeConvertToValue (_Range);
		
		ItemData _NewItemData = MyUtil.MakeNewItemData (_ResultCode, _Value * 0.01f);
		if(!SimpleScript.FindString(_NewItemData._ItemCode, "Crystal"))
		{
			_NewItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
		}
		UserMgr.Singleton.AddItemToMessage (_NewItemData, 1);
		UserMgr.Singleton.SaveUserData ();

		GameObject _InfoUI = SimpleScript.MakeObjectWithParent ("UI/Lobby/ItemInfoUI", MyUtil.GetMainUI ());
		_InfoUI.GetComponent<ItemInfoUI> ().SetItemData (_NewItemData);

		// Once the bonus is taken only the done button remains, so the bonus can be taken once.
		_DoneBtn.SetActive (true);
		_BonusBtn.SetActive (false);

		SimpleScript.MakeObjectWithParent ("Effect/LobbyScene/WhiteEffect_03", MyUtil.GetMainUI ());
	}

	void ShowItemList()
	{
		float _BestPoint = 0f;
		string _BestItemCode = string.Empty;

		for (int i=0; i<_ItemDataList.Count; i++) {
			GameObject _Slot = SimpleScript.MakeObjectWithParent ("UI/Gacha/GachaSlot", _Grid);
			_Slot.GetComponent<GachaSlot> ().SetItemData (_ItemDataList [i]);


			float _UniPoint = MyUtil.GetUniquePointWithItemData(_ItemDataList[i]);
			// The strict comparison keeps the first item on ties; the code stays empty if no item
			// scores above zero.
			if(_BestPoint < _UniPoint)
			{
				_BestPoint = _UniPoint;
				_BestItemCode = _ItemDataList[i]._ItemCode;
			}
		}

		// A single item gets the compact layout and can be closed at once; several items show the
		// bonus button and hide done until GetBonus runs.
		if (_ItemDataList.Count == 1) {
			SetSmallUI();
			_DoneBtn.SetActive (true);
			_BonusBtn.SetActive (false);
		} else {
			_DoneBtn.SetActive (false);
			_BonusBtn.SetActive (true);
		}

		ActionAlarm.Singleton.SetActionAlarm (ActionAlarmType.Gacha, _BestItemCode);

		_Grid.GetComponent<UIGrid> ().Reposition ();
	}

	void SetSmallUI()
	{
		// Sets the background width to 940 and scales the grid 1.6 times to suit one slot.
		transform.FindChild ("UI/UI").GetComponent<UISprite> ().width = 940;
		transform.FindChild ("UI/Grid").transform.localScale = new Vector3 (1.6f, 1.6f, 1.6f);
	}

	public void DestroyUI()
	{
		Destroy (gameObject);
	}
}
