/*
 * Opens potion equipping from the main UI, then closes itself.
 */
using UnityEngine;

public class StartDeliveryUI : MonoBehaviour {

	public void TouchGotoDelivery(){

		SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/EquipPotionUI" , MyUtil.GetMainUI());

		Destroy(gameObject);
	}
}
