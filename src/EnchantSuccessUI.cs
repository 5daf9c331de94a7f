/*
 * Shows an enchanted item in a detail panel that Awake creates once under DetailUIPos, and
 * highlights its passives. It also raises an enchant action alarm whose text is the item code, '@'
 * and the enchant count, such as "X@3" for item X at +3.
 */
using UnityEngine;

public class EnchantSuccessUI : MonoBehaviour 
{
	public GameObject _DetailUI; 
	private GameObject _DetailItemInfo; 

	void Awake() 
	{ 
		_DetailItemInfo= SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo",_DetailUI.transform.FindChild("DetailUIPos").gameObject); 
	}

	public void SetItemData( ItemData ItemData ) 
	{ 
		_DetailItemInfo.GetComponent<ItemDetailInfo>().SetItemData(ItemData); 
		_DetailItemInfo.GetComponent<ItemDetailInfo>().SetHighLightPassive(); 
		ActionAlarm.Singleton.SetActionAlarm(ActionAlarmType.Enchant,ItemData._ItemCode + "@" + ItemData._EnchantCount.ToString()); 
	}

	public void Done() 
	{ 
		gameObject.SetActive(false); 
	}
}
