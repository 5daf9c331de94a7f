/*
 * Handles the lobby shop menu: each public method either opens a shop prefab (characters, potions,
 * TOC_UI) under the main UI or loads GachaScene behind a loading screen.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
	private void Start()
	{
	}

	public void ShowCharShopUI()
	{
		SimpleScript.MakeObjectWithParent("UI/Lobby/Shop/CharShopUI", MyUtil.GetMainUI());
	}

	public void GotoGachaScene()
	{
		SimpleScript.LoadSceneWithLoading("GachaScene");
	}

	public void ShowPotionShopUI()
	{
		SimpleScript.MakeObjectWithParent("UI/Lobby/Shop/PotionShopUI", MyUtil.GetMainUI());
	}

	public void ShowTOCUI()
	{
		SimpleScript.MakeObjectWithParent("UI/TOC/TOC_UI", MyUtil.GetMainUI());
	}
}
