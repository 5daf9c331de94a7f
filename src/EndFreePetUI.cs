/*
 * Closes itself, or opens the package shop and then closes.
 */
using UnityEngine;

public class EndFreePetUI : MonoBehaviour {

	public void TouchDestroyUI(){

		Destroy(gameObject);
	}
	public void ShowPackageShop(){

		SimpleScript.MakeObjectWithParent("UI/Lobby/Shop/PackageShopUI" , MyUtil.GetMainUI());
		TouchDestroyUI();
	}
}
