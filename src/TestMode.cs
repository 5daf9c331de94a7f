/*
 * Test buttons that change game state directly. They grant experience, coin, cash or an item, flip
 * the auto-play and bullet flags with a short alert, enchant equipped gear, level up, or open the
 * next stage. One button wipes saved data and quits. Each acts at once on UserMgr.Singleton or
 * CustomData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SA.Common.Pattern;
using System.Collections.Generic;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using ArabicSupport;
using System.IO.Compression;

public class TestMode : MonoBehaviour
{
	void Start()
	{
	}

	public void CustomBtn()
	{
		UserMgr.Singleton.AddExp(2000);
	}

	public void SetAutoBtn()
	{
		CustomData._AlwaysAutoPlay = !CustomData._AlwaysAutoPlay;
		if (CustomData._AlwaysAutoPlay) {
			// The alert key differs by state so the tester sees which way the flag flipped.
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "TEST_오토 플레이 버튼 항상 켬");
		} else {
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "TEST_오토 플레이 버튼 항상 켬 끔!");
		}
	}

	public void SetBullet()
	{
		CustomData._NoBullet = !CustomData._NoBullet;
		if (!CustomData._NoBullet) {
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "TEST_저주의 탄환 켬");
		} else {
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "TEST_저주의 탄환 끔");
		}
	}

	public void ShowGetItemUI()
	{
		SimpleScript.MakeObjectWithParent ("UI/Lobby/TestGetItemUI", MyUtil.GetMainUI ());
	}

	public void StartReset()
	{
		// Started by name so that Reset runs as a coroutine and can wait a frame.
		StartCoroutine ("Reset");
	}

	public void GetMoney()
	{
		UserMgr.Singleton.AddCoin (10000);
	}

	public void GetCrystal()
	{
		UserMgr.Singleton.AddCash(100);
	}

	public void GetKey()
	{
        UserMgr.Singleton.AddItemToInventory("Item_000500", 10);
    }

	public void StartEnchantItem()
    {
        var Count = MyUtil.GetCurrentCharData()._Equip_Item.Count;
		List<EquipItemData> EquipItemList = MyUtil.GetCurrentCharData()._Equip_Item;
        for (int i = 0; i < Count; i++)
        {
            EquipItemData TargetEquipItemData = EquipItemList[i];
            ItemData TargetItemData = MyUtil.GetItemDataWithUniqueID((int)TargetEquipItemData._UniqueId);

            // Items at enchant count 10 or more are skipped; each of the others gains one enchant
            // step and overwrites its inventory entry by unique ID.
            if ((int)TargetItemData._EnchantCount >= 10)
                continue;
			TargetItemData = MyUtil.GetEnchantItemDataWithItemData (TargetItemData);

			MyUtil.OverwriteInventoryItem ((int)TargetEquipItemData._UniqueId, TargetItemData);

        }
		if (Count != 0)
		{
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "장착한 아이템 강화");
		}

		// Stats are reloaded even when nothing was enchanted.
		MyUtil.ReloadCharStat ();
	}

    IEnumerator Reset()
    {
        // Clears the user singleton and all PlayerPrefs, then waits one frame before quitting.
        UserMgr.Singleton = null;
        PlayerPrefs.DeleteAll();

        yield return null;
        Application.Quit();

    }

	public void CurrentCharLevelUp()
	{
		CharData TargetCharData = MyUtil.GetCurrentCharData ();
		var MaxExp = MyUtil.GetCurrentMaxExp ();
		var _Exp = (int)TargetCharData._Exp;
		// Adds exactly the missing experience: with a max of 500 and 120 held, it adds 380.
		UserMgr.Singleton.AddExp (MaxExp - _Exp);

		MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "TEST_레벨업!");

	}

	public void StageClear()
	{
		// Needs a non-empty open list whose last code splits on '_' into at least three parts.
		string LastStageCode = (string)UserMgr.Singleton._OpenStageList [UserMgr.Singleton._OpenStageList.Count - 1];
		int first = int.Parse (LastStageCode.Split ('_') [1]);
		int Second = int.Parse (LastStageCode.Split ('_') [2]);
		Second++;
		// Example: a last code of Stage_1001_3_1 tries Stage_1001_4_1, then Stage_1002_1_1. If
		// neither row exists, it adds Stage_1001_1_1 when that stage isn't open yet.
		string FindCode = "Stage_" + first.ToString () + "_" + Second.ToString () + "_1";
		if (G2U._Stage_DB.GetRow (FindCode) != null)
			UserMgr.Singleton._OpenStageList.Add (FindCode);
		else {
			first++;
			Second = 1;
			FindCode = "Stage_" + first.ToString () + "_" + Second.ToString () + "_1";
			if (G2U._Stage_DB.GetRow (FindCode) != null)
				UserMgr.Singleton._OpenStageList.Add (FindCode);
			else {
				string FirstStageCode = "Stage_1001_1_1";
				if (!SimpleScript.FindList (UserMgr.Singleton._OpenStageList, FirstStageCode)) {
					UserMgr.Singleton._OpenStageList.Add (FirstStageCode);
				}
			}
		}

		MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "TEST_스테이지 클리어!");
	}
}
