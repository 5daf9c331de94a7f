/*
 * Grants and shows one stage-clear reward. The code "Cash" adds cash and shows the count; any
 * other code builds item data, sends it to the user's messages and shows an icon.
 * SetItemCodeWithCount grants on every call.
 */
using UnityEngine;
using MNData;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageClearRewardUI : MonoBehaviour {

	public GameObject _ItemIconTarget;
	public GameObject _ItemInfoLabel;

	public GameObject _CashInfoLabel;
	public GameObject _Effect;

	public GameObject _CashIcon;
	public UILabel _CashCountLabel;

	string _ItemCode;
	int _Count;

	void Start () {
		_Effect.SetActive(true);
	}

	public void SetItemCodeWithCount (string ItemCode, int Count) {
		_ItemCode = ItemCode;
		_Count = Count;

		if (_ItemCode.Equals("Cash") == true) {
			GetCash();
		}
		else {
			GetItem();
		}
	}

	void GetItem () {
		// The granted item uses the normal make range, while the icon below uses item data built
		// only from the code.
		ItemData _Data = MyUtil.MakeNewItemData(_ItemCode, (float)MyUtil.GetMakeItemNormalRange());
		UserMgr.Singleton.AddItemToMessage(_Data, _Count);

		ItemData _OrgData = MyUtil.MakeNewItemData(_ItemCode);

		GameObject _IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemIconTarget);
		_IconObj.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.SpriteWithCount, _OrgData, _Count);

		_ItemInfoLabel.SetActive(true);
	}

	void GetCash () {
		UserMgr.Singleton.AddCash(_Count);
		_CashIcon.SetActive(true);
		_CashInfoLabel.SetActive(true);

		_CashCountLabel.gameObject.SetActive(true);

		_CashCountLabel.text = _Count.ToString("n0");
	}

	/// <summary>
	/// Only hides the panel; the reward was already granted.
	/// </summary>
	public void TouchHide () {
		gameObject.SetActive(false);
	}

}
