/*
 * Creates one ItemDetailInfo panel under the DetailUIPos child in Awake and forwards each
 * SetItemData call to it, with the buff sprite hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoUI : MonoBehaviour {


	public GameObject _DetailUI;

	GameObject _ItemDetailInfo;

	void Awake () {
		_ItemDetailInfo = SimpleScript.MakeObjectWithParent ("UI/Lobby/ItemDetailInfo", _DetailUI.transform.FindChild ("DetailUIPos").gameObject);
	}
	public void SetItemData (ItemData ItemData) {

		_ItemDetailInfo.GetComponent<ItemDetailInfo> ().SetItemData (ItemData);

	}
}
