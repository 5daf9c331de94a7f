/*
 * Shows the current delivery's theme, stage name and a random line from the master. It offers two
 * actions, each of which closes this panel: drop every accepted delivery and save, or open the
 * potion equip screen.
 */
using UnityEngine;

public class CancelDeliveryUI : MonoBehaviour {
	
	public Transform 		_ThemeObj;
	
	public UILabel			_StageNameLabel;
	
	public UILabel			_MasterTalkLabel;
	
	DeliveryData 			_DeliveryData;
	
	public void SetDeliveryData(DeliveryData Sender) {
		_DeliveryData = Sender;
		ShowInfo();
	}
	
	void ShowInfo() {
		SimpleScript.AllHideChildren(_ThemeObj);
		int _ThemeIndex = (int)_DeliveryData._ThemeCode;
		// Only the theme child whose name equals the theme code number is left visible.
		_ThemeObj.Find(_ThemeIndex.ToString()).gameObject.SetActive(true);
		_StageNameLabel.text = MyUtil.GetStageName(_DeliveryData._StageCode);
		// Random.Range with int arguments excludes the upper bound, so the keys run from
		// Accept_Text_01 to Accept_Text_03.
		string Key = "Accept_Text_" + (Random.Range(0, 3) + 1).ToString("00");
		_MasterTalkLabel.text = MyUtil.GetLocalizeTextWithKey(Key);
	}
	
	public void SetUnAccept() {
		int Count = UserMgr.Singleton._MyDeliveryData._DeliveryList.Count;
		for (int i=0; i<Count; i++) {
			DeliveryData MyData = UserMgr.Singleton._MyDeliveryData._DeliveryList[i];
			if (MyData._Accept == true) {
				MyData._Accept = false;
			}
		}
		UserMgr.Singleton.SaveUserData();
		MyUtil.ShowAlertWithLocalizeKey("Sel_Delivery_02");
		Destroy(gameObject);
	}
	
	public void TouchGotoDelivery() {
		SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/EquipPotionUI", MyUtil.GetMainUI());
		Destroy(gameObject);
	}
}
