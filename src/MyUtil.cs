/*
 * Static helpers that read and change the shared player state on UserMgr.Singleton and
 * MainSceneMgr, look up rows in the G2U tables by built row names, and turn localization keys into
 * display text. Many lookups probe numbered rows (Lv1, Lv2 or 0001, 0002 and so on) and stop at
 * the first missing one, so a gap in a table silently shortens every list or count built from it.
 * Stats flow from table rows into Passive values, which SetCharStat sums per character and
 * GetUniquePointWithPassive scores, so any change to level, skins or equipment must be followed by
 * ReloadCharStat before the new stats show. Alerts, loading overlays and the server time object
 * are created under whichever screen root GetMainUI finds, so at least one screen singleton must
 * be alive when they are shown.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Has no instance state: every member shown is static and works on singletons and table rows, so
/// the empty constructor sets nothing up.
/// </summary>
public class MyUtil : MonoBehaviour
{
	public MyUtil()
	{
	}
	/// <summary>
	/// Adds to the running purchase total with no sign or range check, so a negative amount lowers
	/// the total.
	/// </summary>
	public static void AddPurchaseValue(float sender)
	{
		UserMgr.Singleton._PurchaseValue += sender;
	}

	/// <summary>
	/// Removes every dollar sign and then parses with float.TryParse, which follows the current
	/// culture's number format: "$4.99" adds 4.99, while text the parser rejects adds nothing and
	/// raises no error.
	/// </summary>
	public static void AddPurchaseValue(string sender)
	{
		string valueText = sender.Replace("$", string.Empty);
		float purchaseValue = 0f;
		if (float.TryParse(valueText, out purchaseValue))
		{
			AddPurchaseValue(purchaseValue);
		}
	}
	/// <summary>
	/// Removes only the first event code that contains pet_Free, whatever count it carries, and
	/// then marks the free pet as available again.
	/// </summary>
	public static void ResetFreePet()
	{
		for (int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
		{
			string eventCode = UserMgr.Singleton._EventCodeList[i];
			if (SimpleScript.FindString(eventCode, "pet_Free"))
			{
				// The break right after RemoveAt stops the loop before it reads an index that has
				// shifted down by one.
				UserMgr.Singleton._EventCodeList.RemoveAt(i);
				break;
			}
		}
		UserMgr.Singleton._hasFreePet = true;
	}

	/// <summary>
	/// Decrements the counter stored inside the first pet_Free entry, which has the form
	/// pet_Free(n), never going below zero.
	/// </summary>
	public static void MinusFreePetValue()
	{
		for (int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
		{
			string eventCode = UserMgr.Singleton._EventCodeList[i];
			if (SimpleScript.FindString(eventCode, "pet_Free"))
			{
				// Takes the text after the first '(' and drops ')' to get the number:
				// "pet_Free(3)" gives "3)", then 3, which is written back as "pet_Free(2)". A
				// matching entry without '(' throws on the index, and a count that isn't a number
				// throws in int.Parse.
				string s = eventCode.Split(new char[] { '(' })[1];
				int freePetCount = int.Parse(s.Replace(")", string.Empty));
				freePetCount--;
				freePetCount = Mathf.Max(freePetCount, 0);
				UserMgr.Singleton._EventCodeList[i] = "pet_Free(" + freePetCount + ")";
				break;
			}
		}
	}

	/// <summary>
	/// True when the first pet_Free entry exists and is not exactly the text pet_Free(0); with no
	/// pet_Free entry at all the result is false. The check is a plain string comparison, so any
	/// other spelling of a zero count counts as available.
	/// </summary>
	public static bool CheckFreePet()
	{
		bool result = false;
		for (int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
		{
			string eventCode = UserMgr.Singleton._EventCodeList[i];
			if (SimpleScript.FindString(eventCode, "pet_Free"))
			{
				if (!eventCode.Equals("pet_Free(0)"))
				{
					result = true;
				}
				break;
			}
		}
		return result;
	}

	public static string GetPetName(string PetCode)
	{
		// Pet names are stored under the PetNameList category, keyed by the pet code.
		return GetLocalizeTextWithKey("PetNameList/" + PetCode);
	}

	/// <summary>
	/// Gathers the direct children of the slot container and sorts them by the score of the item
	/// shown in each, highest first. Each child needs an ItemIcon somewhere below it; if
	/// GetComponentInChildren finds none it returns null and the comparison throws.
	/// </summary>
	public static List<Transform> ItemSlotListUniquePointSort(Transform ItemSlotList)
	{
		List<Transform> slotList = new List<Transform>();
		for (int i = 0; i < ItemSlotList.childCount; i++)
		{
			slotList.Add(ItemSlotList.GetChild(i));
		}
		slotList.Sort(delegate(Transform A, Transform B)
		{
			// Scores are recomputed on every comparison rather than cached, so sorting many slots
			// calls GetUniquePointWithItemData many times per slot.
			ItemData aItemData = A.GetComponentInChildren<ItemIcon>()._ItemData;
			float uniquePointWithItemData = GetUniquePointWithItemData(aItemData);
			ItemData bItemData = B.GetComponentInChildren<ItemIcon>()._ItemData;
			float uniquePointWithItemData2 = GetUniquePointWithItemData(bItemData);
			if (uniquePointWithItemData > uniquePointWithItemData2)
			{
				return -1;
			}
			if (uniquePointWithItemData < uniquePointWithItemData2)
			{
				return 1;
			}
			// On equal computed scores the raw _UniquePoint copied from the item row breaks the
			// tie, larger first.
			if (uniquePointWithItemData == uniquePointWithItemData2)
			{
				return (!(aItemData._UniquePoint > bItemData._UniquePoint)) ? 1 : -1;
			}
			return 0;
		});
		return slotList;
	}

	/// <summary>
	/// Calls Hold on every live entry of the main scene's hero list; Unity's overloaded == null
	/// also skips entries whose objects have been destroyed.
	/// </summary>
	public static void HoldAllHero()
	{
		int heroCount = MainSceneMgr.Singleton._HeroList.Count;
		for (int i = 0; i < heroCount; i++)
		{
			if (!(MainSceneMgr.Singleton._HeroList[i] == null))
			{
				// Each entry must carry a Hero component; without one GetComponent returns null
				// and the Hold call throws.
				Hero hero = MainSceneMgr.Singleton._HeroList[i].GetComponent<Hero>();
				hero.Hold();
			}
		}
	}

	/// <summary>
	/// Decides from the delivery type whether the current stage meets the delivery goal: MiddleText
	/// and Boss_JustDelivery need the stage type to be "Boss", while MiddleStage needs the stage
	/// index to be 1 or more, that is past the first stage. No delivery data, or any other type,
	/// gives false.
	/// </summary>
	public static bool CheckDeliveryGoal()
	{
		if (MainSceneMgr._StageData._DeliveryData == null)
		{
			return false;
		}
		DeliveryType deliveryType = MainSceneMgr._StageData._DeliveryData._DeliveryType;
		if (deliveryType == DeliveryType.MiddleText || deliveryType == DeliveryType.Boss_JustDelivery)
		{
			if (MainSceneMgr.Singleton._StageType == "Boss")
			{
				return true;
			}
		}
		else if (deliveryType == DeliveryType.MiddleStage && MainSceneMgr._StageData._CurrentIndex >= 1)
		{
			return true;
		}
		return false;
	}

	public static bool CheckNoAdMob()
	{
		bool result = false;
		// Packages bought are compared with the configured threshold; with a threshold of 1 a
		// single package purchase already returns true.
		if (UserMgr.Singleton._BuyPackageCount >= GetConfigDB()._No_Admob_Cost)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public static float GetUniquePointWithServerPlayer(ServerPlayer PlayerData)
	{
		// Scores a server-side player with the same formula as local characters, using the Passive
		// returned by GetEncryption.
		return GetUniquePointWithPassive(PlayerData.Passive.GetEncryption());
	}

	public static int GetBlackSmithStamina()
	{
		// Level 0 is read as level 1, so a blacksmith that has never been upgraded uses the
		// BlackSmith_Lv1 row for its stamina.
		int lv = (int)UserMgr.Singleton._MyBlackSmith._Level;
		if (lv == 0)
		{
			lv = 1;
		}
		string rowName = "BlackSmith_Lv" + lv;
		return G2U._BlackSmith_DB.GetRow(rowName)._Stamina;
	}

	public static ServerPlayer GetCurrentMyServerPlayer()
	{
		// Builds the server snapshot of whichever character is currently selected.
		return GetServerPlayerWithCharDataIndex((int)UserMgr.Singleton._CurrentCharIndex);
	}

	/// <summary>
	/// Packs one character into a ServerPlayer: league rank points and title, the user's id, nick
	/// and play time, the character's current skin and its passive. Lv is taken from
	/// GetCurrentCharData rather than from the character at Index.
	/// </summary>
	public static ServerPlayer GetServerPlayerWithCharDataIndex(int Index)
	{
		CharData charData = UserMgr.Singleton._CharList[Index];
		ServerPlayer serverPlayer = new ServerPlayer
		{
			RankPoint = GetLeagueRankPoint(),
			Lv = (int)GetCurrentCharData()._Level,
			TitleCode = (int)UserMgr.Singleton._MyLeagueData._TitleCode,
			_UniqueID = UserMgr.Singleton._UniqueId,
			SkinCode = charData._Skin[(int)charData._CurrentSkinIndex],
			Nick = UserMgr.Singleton._Nick,
			Passive = charData._PassiveData.GetDectryption(),
			_PlayTime = UserMgr.Singleton._PlayTime
		};
		// Each equipped slot is resolved through the inventory by unique id and converted; an id
		// that is not in the inventory adds a null entry to EquipItemData.
		for (int i = 0; i < charData._Equip_Item.Count; i++)
		{
			int uniqueID = (int)charData._Equip_Item[i]._UniqueId;
			ItemData itemDataWithUniqueID = GetItemDataWithUniqueID(uniqueID);
			serverPlayer.EquipItemData.Add(ConvertItemDataToServerEquipItemData(itemDataWithUniqueID));
		}
		return serverPlayer;
	}

	/// <summary>
	/// Copies the item code, the enchant count and the item code of every attached crystal. Null
	/// input gives null, so the caller's list receives a null entry instead of an exception.
	/// </summary>
	private static ServerEquipItemData ConvertItemDataToServerEquipItemData(ItemData Data)
	{
		if (Data == null)
		{
			return null;
		}
		ServerEquipItemData serverEquipItemData = new ServerEquipItemData();
		serverEquipItemData.ItemCode = Data._ItemCode;
		serverEquipItemData.EnchantCount = (int)Data._EnchantCount;
		int count = Data._AdditivePassive.Count;
		for (int i = 0; i < count; i++)
		{
			serverEquipItemData.CrystalList.Add(Data._AdditivePassive[i]._ItemCode);
		}
		return serverEquipItemData;
	}

	public static void ShowInAppLoading()
	{
		// Instantiates the loading overlay under the current screen root; HideInAppLoading later
		// finds it again by its component.
		SimpleScript.MakeObjectWithParent("UI/InAppLoading", GetMainUI());
	}

	public static void HideInAppLoading()
	{
		// Only the first InAppLoading below the screen root is removed, so each Show needs its own
		// Hide; when none exists nothing happens.
		InAppLoading componentInChildren = GetMainUI().GetComponentInChildren<InAppLoading>();
		if (componentInChildren != null)
		{
			componentInChildren.DestroyUI();
		}
	}

	public static int ConvertUniquePointToStar(float UniquePoint, int Lv)
	{
		// Every 25 points is one star, with 0.5 added before ConvertInt, plus one star per level
		// above 1: 60 points is 60 / 25 + 0.5 = 2.9 before ConvertInt, and Lv 3 adds 2 more.
		return SimpleScript.ConvertInt(UniquePoint / 25f + 0.5f) + (Lv - 1);
	}

	/// <summary>
	/// Reads rows BaseCode0001, BaseCode0002 and so on until the first missing number, so a
	/// numbering gap ends the list early.
	/// </summary>
	public static List<string> GetGachaItemCodeList(string BaseCode)
	{
		List<string> itemCodeList = new List<string>();
		int rowNumber = 0;
		while (true)
		{
			rowNumber++;
			string rowName = BaseCode + rowNumber.ToString("0000");
			Google2u.Gacha_DbRow row = G2U._Gacha_DB.GetRow(rowName);
			if (row != null)
			{
				itemCodeList.Add(row._Get_ItemCode);
				continue;
			}
			break;
		}
		return itemCodeList;
	}

	/// <summary>
	/// Walks the same numbered rows as GetGachaItemCodeList, so index i of both lists always
	/// describes the same row; RunMyGacha depends on that pairing.
	/// </summary>
	public static List<float> GetGachaItemProbabilityList(string BaseCode)
	{
		List<float> probabilityList = new List<float>();
		int rowNumber = 0;
		while (true)
		{
			rowNumber++;
			string rowName = BaseCode + rowNumber.ToString("0000");
			Google2u.Gacha_DbRow row = G2U._Gacha_DB.GetRow(rowName);
			if (row != null)
			{
				probabilityList.Add(row._Get_Probability);
				continue;
			}
			break;
		}
		return probabilityList;
	}

	public static int ConvertBattlePoint(CharData MyCharData)
	{
		int atk = (int)MyCharData._PassiveData._ATK + (int)MyCharData._PassiveData._IncATK;
		int def = (int)MyCharData._PassiveData._DEF + (int)MyCharData._PassiveData._IncDEF;
		// Attack counts three times as much as defense, the sum is squared and divided by 100 with
		// integer division: ATK 30 and DEF 10 give 100, and 100 * 100 / 100 = 100. A sum above
		// 46340 overflows int when squared.
		int power = atk * 3 + def;
		return power * power / 100;
	}

	/// <summary>
	/// Creates a level 1 character from the CharBaseCode_Lv1 row with the default skin
	/// CharBaseCode_0, appends it to the roster and recomputes stats for all characters so the new
	/// one gets its passive. Adding the same base code twice gives two roster entries.
	/// </summary>
	public static void AddNewChar(string CharBaseCode)
	{
		Google2u.Char_DbRow row = G2U._Char_DB.GetRow(CharBaseCode + "_Lv1");
		CharData charData = new CharData();
		charData._SkillSlot = row._Skill_Slot;
		charData._CharBaseCode = CharBaseCode;
		charData._Exp = 0;
		charData._Level = 1;
		charData._Name = row._Name;
		charData._Skin.Add(CharBaseCode + "_0");
		UserMgr.Singleton._CharList.Add(charData);
		ReloadCharStat();
	}

	public static void ResetMyLeagueData()
	{
		// A day value of 0 is treated as 7 so it steps back six days instead of none; a day value
		// of 3 steps back two days. The result is the first day of the current server week.
		int dayOfWeek = MyServerTime._DayOfTheWeek;
		if (dayOfWeek == 0)
		{
			dayOfWeek = 7;
		}
		DateTime dateTime = MyServerTime._CurrentTime.AddDays(-(dayOfWeek - 1));
		// Stored as a short date string in the current culture's format, so code that reads
		// _StartDate back must parse it with the same culture.
		string startDate = dateTime.ToShortDateString();
		UserMgr.Singleton._MyLeagueData._StartDate = string.Empty;
		UserMgr.Singleton._MyLeagueData._Lv = 1;
		UserMgr.Singleton._MyLeagueData._Exp = 0;
		UserMgr.Singleton._MyLeagueData._WinCount = 0;
		UserMgr.Singleton._MyLeagueData._LoseCount = 0;
		UserMgr.Singleton._MyLeagueData._StartDate = startDate;
	}
	public static string GetCountryCode()
	{
		// Returns the enum name of the stored currency code.
		return UserMgr.Singleton._CountryCode.ToString();
	}

	/// <summary>
	/// Picks the starting currency from the device language: Korean gives krw, English gives usd,
	/// and every other language gives jpy.
	/// </summary>
	public static CountryCode GetFirstCountCode()
	{
		SystemLanguage systemLanguage = Application.systemLanguage;
		if (systemLanguage == SystemLanguage.Korean)
		{
			return CountryCode.krw;
		}
		if (systemLanguage == SystemLanguage.English)
		{
			return CountryCode.usd;
		}
		return CountryCode.jpy;
	}

	public static int GetLeagueRankPoint()
	{
		// Rank points are 5 per win plus 1 per loss: 4 wins and 3 losses give 23.
		int winCount = (int)UserMgr.Singleton._MyLeagueData._WinCount;
		int loseCount = (int)UserMgr.Singleton._MyLeagueData._LoseCount;
		return winCount * 5 + loseCount;
	}

	public static string GetLeagueLvName(int Lv)
	{
		// League level names are localized under LeagueTitle/League_Lv followed by the level
		// number.
		string rowName = "League_Lv" + Lv;
		return GetLocalizeTextWithKey("LeagueTitle/" + rowName);
	}

	public static string GetLeagueTitle()
	{
		// Title codes start at 0 while the keys start at 01 with two digits: code 0 reads
		// LeagueTitle_01 and code 9 reads LeagueTitle_10.
		string key = "LeagueTitle_" + ((int)UserMgr.Singleton._MyLeagueData._TitleCode + 1).ToString("00");
		return GetLocalizeTextWithKey("LeagueTitle/" + key);
	}

	public static string GetLeagueTitle(int Code)
	{
		// Same mapping as the parameterless overload, for any title code instead of the player's
		// own.
		string key = "LeagueTitle_" + (Code + 1).ToString("00");
		return GetLocalizeTextWithKey("LeagueTitle/" + key);
	}

	/// <summary>
	/// Applies at most one level change per call, so exp far above the cap or far below zero needs
	/// further calls to settle.
	/// </summary>
	public static void CheckLeagueLevel()
	{
		int lv = (int)UserMgr.Singleton._MyLeagueData._Lv;
		int exp = (int)UserMgr.Singleton._MyLeagueData._Exp;
		int maxExp = G2U._League_DB.GetRow("League_Lv" + lv)._MaxExp;
		// Level up carries the surplus over: exp 130 with a cap of 100 becomes the next level with
		// exp 30.
		if (exp >= maxExp)
		{
			UserMgr.Singleton._MyLeagueData._Lv++;
			UserMgr.Singleton._MyLeagueData._Exp = exp - maxExp;
			ShowAlertWithLocalizeKey("LeagueLv_01");
		}
		else if (exp < 0)
		{
			// Level down borrows from the lower level's cap: exp -20 at level 3, with a level-2
			// cap of 100, becomes level 2 with exp 80. Falling below level 1 resets to level 1
			// with zero exp and shows no alert.
			UserMgr.Singleton._MyLeagueData._Lv--;
			if ((int)UserMgr.Singleton._MyLeagueData._Lv <= 0)
			{
				UserMgr.Singleton._MyLeagueData._Lv = 1;
				UserMgr.Singleton._MyLeagueData._Exp = 0;
			}
			else
			{
				int prevMaxExp = G2U._League_DB.GetRow("League_Lv" + UserMgr.Singleton._MyLeagueData._Lv)._MaxExp;
				UserMgr.Singleton._MyLeagueData._Exp = prevMaxExp + exp;
				ShowAlertWithLocalizeKey("LeagueLv_02");
			}
		}
	}

	public static void SetAutoEquipItemBuff()
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never written, so auto buff stays off
		// until the preference is saved as nonzero.
		int autoBuff = PlayerPrefs.GetInt("AutoBuff");
		if (autoBuff == 0)
		{
			return;
		}
		// Skips the whole pass when every equipped item on every character still has buff points.
		if (GetEquipItemBuffState())
		{
			return;
		}
		bool anyBuffed = false;
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			for (int j = 0; j < charData._Equip_Item.Count; j++)
			{
				ItemData itemDataWithUniqueID = GetItemDataWithUniqueID((int)charData._Equip_Item[j]._UniqueId);
				// Only items at exactly zero buff points are refilled; items with some points left
				// are not touched. Items missing from the inventory are skipped.
				if (itemDataWithUniqueID != null && (int)itemDataWithUniqueID._BuffPoint == 0)
				{
					int equipItemBuffCost = GetEquipItemBuffCost(itemDataWithUniqueID);
					// An item the player cannot pay for is skipped, and later, cheaper items may
					// still be bought in the same pass; SubCoinNoUI is used so no purchase screen
					// appears.
					if (!UserMgr.Singleton.SubCoinNoUI(equipItemBuffCost))
					{
						continue;
					}
					itemDataWithUniqueID._BuffPoint = GetConfigDB()._MaxBuffCount;
					anyBuffed = true;
				}
			}
		}
		// One alert covers the whole pass and is shown only if at least one item was bought.
		if (anyBuffed)
		{
			ShowAlertWithLocalizeKey(AlertType.AutoHide, "AutoEquipItemBuff_01");
		}
	}

	/// <summary>
	/// True only when every equipped item of every character is found in the inventory and has
	/// positive buff points; the first missing item or empty buff returns false at once. A roster
	/// with nothing equipped returns true.
	/// </summary>
	public static bool GetEquipItemBuffState()
	{
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			for (int j = 0; j < charData._Equip_Item.Count; j++)
			{
				ItemData itemDataWithUniqueID = GetItemDataWithUniqueID((int)charData._Equip_Item[j]._UniqueId);
				if (itemDataWithUniqueID == null)
				{
					return false;
				}
				if ((int)itemDataWithUniqueID._BuffPoint <= 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	public static List<ObscuredInt> GetStageBuffCost(string StageCode)
	{
		List<ObscuredInt> buffCostList = new List<ObscuredInt>();
		for (int i = 0; i < 3; i++)
		{
			// Reads the first three buff costs of the stage row, which must have at least three.
			// Formatting with "0" rounds each value to a whole number before it is parsed back to
			// int.
			int item = int.Parse(G2U._Stage_DB.GetRow(StageCode)._Buff_Cost[i].ToString("0"));
			buffCostList.Add(item);
		}
		return buffCostList;
	}

	public static int GetBlackSmithMaxLv()
	{
		// Counts consecutive BlackSmith_Lv rows from 1: with Lv1 to Lv10 present it probes Lv11,
		// stops there and returns 10.
		int lv = 0;
		while (true)
		{
			lv++;
			string rowName = "BlackSmith_Lv" + lv;
			Google2u.BlackSmith_DbRow row = G2U._BlackSmith_DB.GetRow(rowName);
			if (row == null)
			{
				break;
			}
		}
		return lv - 1;
	}

	public static bool CheckNewStage(string StageCode)
	{
		// Exact, case-sensitive comparison with the single stored newest stage code.
		return UserMgr.Singleton._NewStageCode.Equals(StageCode);
	}

	/// <summary>
	/// Expects codes shaped Stage_{theme}_{part}_{sub} and returns the first sub-stage of the next
	/// part, or of the next theme's first part when that part has no row: Stage_2_5_3 gives
	/// Stage_2_6_1, or Stage_3_1_1 when Stage_2_6_1 is missing.
	/// </summary>
	public static string GetNextStageCode(string StageCode)
	{
		int theme = int.Parse(StageCode.Split(new char[] { '_' })[1]);
		int part = int.Parse(StageCode.Split(new char[] { '_' })[2]);
		string nextStageCode = "Stage_" + theme + "_" + (part + 1).ToString() + "_1";
		if (G2U._Stage_DB.GetRow(nextStageCode) == null)
		{
			theme++;
			nextStageCode = "Stage_" + theme + "_1" + "_1";
			// When the next theme is missing too and its number is below 1000, the answer jumps to
			// Stage_1001_1_1; GetStageName shows themes of 1000 and above with the hard suffix. At
			// theme 1000 or more, a code without a row is returned as it is.
			if (G2U._Stage_DB.GetRow(nextStageCode) == null && theme < 1000)
			{
				return "Stage_1001_1_1";
			}
		}
		return nextStageCode;
	}

	/// <summary>
	/// Sorts first, then walks the inventory from the end and moves skill items into free slots one
	/// unit at a time. Setting index to -1 ends the outer loop as soon as the slots are full.
	/// EquipSkill removes units from the inventory while this runs, so the cached itemCount is what
	/// bounds the inner loop.
	/// </summary>
	public static void AutoEquipSkill(int CharIndex)
	{
		// The sort runs first so that the scan order below is fixed by InventorySort's keys.
		InventorySort();
		int count = UserMgr.Singleton._Inventory.Count;
		for (int index = count - 1; index >= 0; index--)
		{
			InventoryData inventoryData = UserMgr.Singleton._Inventory[index];
			// Only Skill entries are used; other types are passed over. Because InventorySort
			// orders skills by item-code number, scanning from the end visits higher-numbered
			// skills first.
			if (inventoryData._ItemData._ItemType == MyItemType.Skill)
			{
				int itemCount = (int)inventoryData._Count;
				for (int i = 0; i < itemCount; i++)
				{
					bool equipped = EquipSkill(CharIndex, inventoryData._ItemData._ItemCode);
					if (!equipped)
					{
						index = -1;
						break;
					}
				}
			}
		}
	}

	public static void AutoEquipPotion(int CharIndex)
	{
		// Same pattern as AutoEquipSkill, for HpPotion entries and bounded by the configured
		// potion capacity instead of skill slots.
		InventorySort();
		int count = UserMgr.Singleton._Inventory.Count;
		for (int index = count - 1; index >= 0; index--)
		{
			InventoryData inventoryData = UserMgr.Singleton._Inventory[index];
			if (inventoryData._ItemData._ItemType == MyItemType.HpPotion)
			{
				// Read once before equipping because EquipHpPotion removes units from the
				// inventory while this loop runs.
				int itemCount = (int)inventoryData._Count;
				for (int i = 0; i < itemCount; i++)
				{
					bool equipped = EquipHpPotion(CharIndex, inventoryData._ItemData._ItemCode);
					if (!equipped)
					{
						// The first refused potion means the character is full, so index is set to
						// -1 to end the outer scan as well.
						index = -1;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Scores the current character as the score of its table passive (base stats plus every
	/// passive gained up to its level) plus the score of each equipped item, rounded to one
	/// decimal. Skin bonuses are not part of this score, unlike the stats SetCharStat builds;
	/// equipped ids missing from the inventory add 0.
	/// </summary>
	public static float GetCurrentCharDataUniquePoint()
	{
		float uniquePoint = 0f;
		string currentCharDBCode = GetCurrentCharDBCode();
		Passive charPassiveDB = GetCharPassiveDB(currentCharDBCode);
		uniquePoint = GetUniquePointWithPassive(charPassiveDB);
		CharData currentCharData = GetCurrentCharData();
		for (int i = 0; i < currentCharData._Equip_Item.Count; i++)
		{
			int uniqueID = (int)currentCharData._Equip_Item[i]._UniqueId;
			ItemData itemDataWithUniqueID = GetItemDataWithUniqueID(uniqueID);
			uniquePoint += GetUniquePointWithItemData(itemDataWithUniqueID);
		}
		return (float)Math.Round((double)uniquePoint, 1);
	}

	public static string GetCharnameWithBaseCharCode(string BaseCharCode)
	{
		// Character names are localized under Name_ followed by the base code.
		string key = "Name_" + BaseCharCode;
		return GetLocalizeTextWithKey(key);
	}

	/// <summary>
	/// Adds the code only if it is not already present and returns true only when it was added, so
	/// callers can react to the first occurrence alone.
	/// </summary>
	public static bool AddEventCode(string Code)
	{
		bool exists = CheckEventCode(Code);
		if (!exists)
		{
			UserMgr.Singleton._EventCodeList.Add(Code);
		}
		return !exists;
	}

	public static bool CheckEventCode(string Code)
	{
		return SimpleScript.FindList(UserMgr.Singleton._EventCodeList, Code);
	}

	public static string GetMonsterNameWithMobCode(string MobCode)
	{
		// Goes from monster code to prefab name through the monster table, then to the Monster/
		// localization key; an unknown code fails on the row access.
		string prefabName = G2U._Monster_DB.GetRow(MobCode)._PrefabName;
		return GetLocalizeTextWithKey("Monster/" + prefabName);
	}

	public static string GetMonsterNameWithPrefabName(string PrefabName)
	{
		return GetLocalizeTextWithKey("Monster/" + PrefabName);
	}

	/// <summary>
	/// Increments only the first achievement with a matching code, and only while it is not done;
	/// an unknown code changes nothing.
	/// </summary>
	public static void AddAchievementValue(string AchievementCode)
	{
		for (int i = 0; i < UserMgr.Singleton._AchievementList.Count; i++)
		{
			MyAchievementData myAchievementData = UserMgr.Singleton._AchievementList[i];
			if (myAchievementData._AchievementCode.Equals(AchievementCode))
			{
				if (myAchievementData._Done)
				{
					return;
				}
				myAchievementData._CurrentValue++;
				break;
			}
		}
	}

	/// <summary>
	/// Same as AddAchievementValue but fixed to Achievement_10 and adding the given coin amount
	/// instead of one.
	/// </summary>
	public static void AddAchievementAchievement_10(int AddCoin)
	{
		for (int i = 0; i < UserMgr.Singleton._AchievementList.Count; i++)
		{
			MyAchievementData myAchievementData = UserMgr.Singleton._AchievementList[i];
			if (myAchievementData._AchievementCode.Equals("Achievement_10"))
			{
				if (myAchievementData._Done)
				{
					return;
				}
				myAchievementData._CurrentValue += AddCoin;
				break;
			}
		}
	}

	public static string GetDungeonDBCode(int Floor)
	{
		// Maps a floor to its row by the tens digit within each hundred: floor 237 gives 237 % 100
		// = 37, 37 / 10 * 10 = 30, so Floor_30, and floors 1 to 9 give Floor_0.
		string result = "Floor_" + (Floor % 100 / 10 * 10);
		// Exact hundreds (100, 200, ...) would give Floor_0 by the formula above, so they use
		// Floor_100 instead; floor 0 lands here too.
		if (Floor % 100 == 0)
		{
			result = "Floor_100";
		}
		return result;
	}

	public static int GetInventoryEmptySlot()
	{
		// Free slots are capacity minus the number of inventory entries, not item units; the
		// result is negative when there are more entries than the capacity.
		int slotCount = (int)UserMgr.Singleton._CurrentInventorySlotCount;
		return slotCount - UserMgr.Singleton._Inventory.Count;
	}

	public static void AddItemCodeInBook(string ItemCode)
	{
		// Records an item code in the equipment book once; codes already present are ignored.
		bool inBook = SimpleScript.FindList(UserMgr.Singleton._EquipmentBookList, ItemCode);
		if (!inBook)
		{
			UserMgr.Singleton._EquipmentBookList.Add(ItemCode);
		}
	}

	/// <summary>
	/// Same as AddItemCodeInBook for monsters, but returns true only on the first sighting so the
	/// caller can announce a new entry.
	/// </summary>
	public static bool AddMonsterCodeInBook(string MonsterCode)
	{
		bool inBook = SimpleScript.FindList(UserMgr.Singleton._MonsterBookList, MonsterCode);
		if (!inBook)
		{
			UserMgr.Singleton._MonsterBookList.Add(MonsterCode);
		}
		return !inBook;
	}

	/// <summary>
	/// Spawns the server time object under the current screen root and turns on the lock screen
	/// and/or the transparent lock as asked; the caller gets the component back to wait on or
	/// configure further.
	/// </summary>
	public static MyServerTime CheckServerTime(bool IsLockScreen, bool IsTransparentLock)
	{
		GameObject serverTimeObject = SimpleScript.MakeObjectWithParent("UI/MyServerTime", GetMainUI());
		MyServerTime serverTime = serverTimeObject.GetComponent<MyServerTime>();
		if (IsLockScreen)
		{
			serverTime.SetLockScreen();
		}
		if (IsTransparentLock)
		{
			serverTime.SetTransparentLock();
		}
		return serverTime;
	}

	public static MakeItemData GetNewMakeItemDataForBlackSmith()
	{
		MakeItemData makeItemData = new MakeItemData();
		// Unlike GetBlackSmithStamina, level 0 is not mapped to 1 here, so a level-0 blacksmith
		// looks up a BlackSmith_Lv0 row.
		string rowName = "BlackSmith_Lv" + UserMgr.Singleton._MyBlackSmith._Level;
		Google2u.BlackSmith_DbRow row = G2U._BlackSmith_DB.GetRow(rowName);
		// Prepares one crafting offer from the row for the blacksmith's level: a BP requirement
		// and a coin cost drawn from the row's ranges, and one equipment code drawn by gacha from
		// the row's equipment and probability lists.
		makeItemData._MaxBP = SimpleScript.RangeConvertToInt(row._BP_Cost);
		// Integer division then multiplication rounds the cost down to a multiple of 10: 1,237
		// becomes 1,230.
		makeItemData._Cost = SimpleScript.RangeConvertToInt(row._Cost) / 10 * 10;
		List<string> itemCodeList = SimpleScript.MyGachaSystem(row._EquipmentList, row._Probability, 1);
		makeItemData._ResultItemCode = itemCodeList[0];
		// A CheckProbability(60) roll decides whether the result is kept secret.
		if (SimpleScript.CheckProbability(60))
		{
			makeItemData._Secret = true;
		}
		else
		{
			makeItemData._Secret = false;
		}
		return makeItemData;
	}

	/// <summary>
	/// Sums units across every entry with the code, since one item code can occupy several
	/// inventory entries.
	/// </summary>
	public static int GetItemCountFromInventory(string ItemCode)
	{
		int itemCount = 0;
		int count = UserMgr.Singleton._Inventory.Count;
		for (int i = 0; i < count; i++)
		{
			InventoryData inventoryData = UserMgr.Singleton._Inventory[i];
			if (inventoryData._ItemData._ItemCode.Equals(ItemCode))
			{
				itemCount += (int)inventoryData._Count;
			}
		}
		return itemCount;
	}

	/// <summary>
	/// Builds one random delivery quest. The outer loop draws a new theme and level on each try and
	/// repeats until the chosen stage is in the player's open stage list.
	/// </summary>
	private static DeliveryData GetNewDeliveryData()
	{
		DeliveryData deliveryData = null;
		while (true)
		{
			// Unity's integer Random.Range excludes its upper bound, so the theme is 1 to
			// _Theme_Count and the level is 1 to 5.
			int themeCode = UnityEngine.Random.Range(0, GetConfigDB()._Theme_Count) + 1;
			int lv = UnityEngine.Random.Range(0, 5) + 1;
			Google2u.Delivery_DbRow row = G2U._Delivery_DB.GetRow("Delivery_Lv_" + lv);
			// The part number comes from the level row's stage range and the sub-stage is always
			// 1, giving codes like Stage_4_7_1.
			string stageCode = "Stage_" + themeCode + "_" + SimpleScript.RangeConvertToInt(row._StageList) + "_1";
			if (!SimpleScript.FindList(UserMgr.Singleton._OpenStageList, stageCode))
			{
				continue;
			}
			// 2 to 4 heroes (upper bound excluded); names and sprites are drawn by separate calls,
			// each without repeats.
			int count = UnityEngine.Random.Range(2, 5);
			deliveryData = new DeliveryData();
			deliveryData._ThemeCode = themeCode;
			deliveryData._Level = lv;
			deliveryData._HeroName = GetRandomHeroNameCodeList(count);
			deliveryData._HeroList = GetRandomHeroCodeList(count);
			deliveryData._StageCode = stageCode;
			deliveryData._RewardCoin = SimpleScript.ConvertInt(SimpleScript.RangeConvertToValue(row._Reward_Coin));
			deliveryData._RewardKey = SimpleScript.ConvertInt(SimpleScript.RangeConvertToValue(row._Reward_Key));
			deliveryData._Accept = false;
			// One of the first three DeliveryType values; the enum name goes straight into the
			// story key.
			deliveryData._DeliveryType = (DeliveryType)UnityEngine.Random.Range(0, 3);
			string storyCode = "Story_" + deliveryData._DeliveryType + "_";
			int storyNumber = 0;
			// Draws story numbers 1 to 30 until the first line of that story (suffix _01) exists
			// in the DeliveryStory localization, e.g. Story_MiddleStage_07_01.
			while (true)
			{
				storyNumber = UnityEngine.Random.Range(0, 30) + 1;
				string storyKey = storyCode + storyNumber.ToString("00") + "_01";
				string storyText = I2.Loc.ScriptLocalization.Get("DeliveryStory/" + storyKey);
				if (!storyText.Equals(string.Empty))
				{
					break;
				}
			}
			// The stored story code omits the _01 line suffix, so it names the whole story.
			storyCode += storyNumber.ToString("00");
			deliveryData._StoryCode = storyCode;
			break;
		}
		return deliveryData;
	}

	public static string GetDungeonFloorRangeString(int FloorIndex)
	{
		// Describes the floors of boss group FloorIndex: with _BossDungeonFloor 10, index 4 gives
		// "41F ~ 50F". "n0" adds group separators, so 1001 shows as 1,001.
		string firstFloorText = (FloorIndex * GetConfigDB()._BossDungeonFloor + 1).ToString("n0");
		int lastFloor = FloorIndex * GetConfigDB()._BossDungeonFloor + GetConfigDB()._BossDungeonFloor;
		string lastFloorText = lastFloor.ToString("n0");
		// A last floor that is a multiple of 100 gets the "[ffc000]" prefix.
		if (lastFloor % 100 == 0)
		{
			lastFloorText = "[ffc000]" + lastFloorText;
		}
		return firstFloorText + "F ~ " + lastFloorText + "F";
	}

	public static int GetDungeonFirstFloor(int FloorIndex)
	{
		// Same first-floor formula as GetDungeonFloorRangeString and GetNewDungeonStageData.
		return FloorIndex * GetConfigDB()._BossDungeonFloor + 1;
	}

	public static void ResetLeagueFreeEnterStartTime()
	{
		DateTime dateTime = MyServerTime._CurrentTime;
		// Snaps the current server hour down to the start of its reset window: with a 6-hour
		// window, 14 becomes 14 / 6 * 6 = 12.
		int resetHour = dateTime.Hour / GetConfigDB()._LeagueFreeEnter_Reset_Time * GetConfigDB()._LeagueFreeEnter_Reset_Time;
		string value = dateTime.ToShortDateString();
		// ToShortDateString followed by DateTime.Parse drops the time of day, leaving midnight of
		// the same date; both use the current culture. The snapped hours are then added back.
		DateTime dateTime2 = DateTime.Parse(value).AddHours(resetHour);
		UserMgr.Singleton._MyLeagueData._FreeEnterStartTime = dateTime2.ToString();
		// The free entry count is refilled to the full configured amount along with the new window
		// start.
		UserMgr.Singleton._MyLeagueData._FreeEnterCount = GetConfigDB()._League_FreeEnter;
	}

	/// <summary>
	/// Rebuilds the whole delivery board: clears old entries, rolls the completion reward, stamps
	/// the window start with the same hour snapping as the league free entry, clears the reward
	/// flag and adds _MaxDeliveryCount new random deliveries.
	/// </summary>
	public static void ResetDeliveryList()
	{
		// The container is created on first use so the fields below can be assigned.
		if (UserMgr.Singleton._MyDeliveryData == null)
		{
			UserMgr.Singleton._MyDeliveryData = new MyDeliveryData();
		}
		UserMgr.Singleton._MyDeliveryData._DeliveryList.Clear();
		UserMgr.Singleton._MyDeliveryData._RewardCash = SimpleScript.RangeConvertToInt(GetConfigDB()._Delivery_Done_Reward);
		DateTime dateTime = MyServerTime._CurrentTime;
		int resetHour = dateTime.Hour / GetConfigDB()._Delivery_Reset_Time * GetConfigDB()._Delivery_Reset_Time;
		string value = dateTime.ToShortDateString();
		DateTime dateTime2 = DateTime.Parse(value).AddHours(resetHour);
		UserMgr.Singleton._MyDeliveryData._StartTime = dateTime2.ToString();
		UserMgr.Singleton._MyDeliveryData._isDoneReward = false;
		for (int i = 0; i < GetConfigDB()._MaxDeliveryCount; i++)
		{
			DeliveryData newDeliveryData = GetNewDeliveryData();
			UserMgr.Singleton._MyDeliveryData._DeliveryList.Add(newDeliveryData);
		}
	}

	/// <summary>
	/// Draws name numbers 1 to N, where N is the count of consecutive Hero_Name keys in
	/// localization, and keeps only unseen codes until Count distinct codes are collected.
	/// </summary>
	private static List<string> GetRandomHeroNameCodeList(int Count)
	{
		List<string> nameCodeList = new List<string>();
		int heroNameDBCount = GetHeroNameDBCount();
		while (true)
		{
			int nameNumber = UnityEngine.Random.Range(0, heroNameDBCount) + 1;
			string nameCode = "Hero_Name_" + nameNumber;
			bool isDuplicate = false;
			for (int i = 0; i < nameCodeList.Count; i++)
			{
				if (nameCodeList[i] == nameCode)
				{
					isDuplicate = true;
					break;
				}
			}
			if (!isDuplicate)
			{
				nameCodeList.Add(nameCode);
			}
			if (nameCodeList.Count >= Count)
			{
				break;
			}
		}
		return nameCodeList;
	}

	/// <summary>
	/// Same distinct draw over the hero sprite resources, with two-digit numbers such as
	/// Hero_Sprite_07.
	/// </summary>
	private static List<string> GetRandomHeroCodeList(int Count)
	{
		int heroDataCount = GetHeroDataCount();
		List<string> heroCodeList = new List<string>();
		while (true)
		{
			int spriteNumber = UnityEngine.Random.Range(0, heroDataCount) + 1;
			string heroCode = "Hero_Sprite_" + spriteNumber.ToString("00");
			bool isDuplicate = false;
			for (int i = 0; i < heroCodeList.Count; i++)
			{
				if (heroCodeList[i] == heroCode)
				{
					isDuplicate = true;
					break;
				}
			}
			if (!isDuplicate)
			{
				heroCodeList.Add(heroCode);
			}
			if (heroCodeList.Count >= Count)
			{
				break;
			}
		}
		return heroCodeList;
	}

	/// <summary>
	/// Decides whether MyUnit may hit TargetUnit. Null units, pets and the unit itself are never
	/// hit; units of the same type don't hit each other unless the attacker is FreeForAll; monsters
	/// spare heroes and bosses, bosses spare monsters, and players and heroes spare each other.
	/// Every other pairing, such as Player against Monster, returns true.
	/// </summary>
	public static bool CheckHitTarget(Unit TargetUnit, Unit MyUnit)
	{
		if (MyUnit == null || TargetUnit == null)
		{
			return false;
		}
		if (TargetUnit._Type == MyCharType.Pet)
		{
			return false;
		}
		if (TargetUnit == MyUnit)
		{
			return false;
		}
		// A FreeForAll attacker skips only this same-type rule; none of the pair rules below
		// involve FreeForAll.
		if (MyUnit._Type != MyCharType.FreeForAll)
		{
			if (MyUnit._Type == TargetUnit._Type)
			{
				return false;
			}
		}
		if (MyUnit._Type == MyCharType.Monster && TargetUnit._Type == MyCharType.Hero)
		{
			return false;
		}
		if (MyUnit._Type == MyCharType.Monster && TargetUnit._Type == MyCharType.Boss)
		{
			return false;
		}
		if (MyUnit._Type == MyCharType.Boss && TargetUnit._Type == MyCharType.Monster)
		{
			return false;
		}
		if (MyUnit._Type == MyCharType.Player && TargetUnit._Type == MyCharType.Hero)
		{
			return false;
		}
		if (MyUnit._Type == MyCharType.Hero && TargetUnit._Type == MyCharType.Player)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the UI root of whichever screen singleton is alive. Every check runs and later ones
	/// overwrite earlier ones, so when several exist the last in this list wins, GameOverMgr above
	/// all. With none alive the result is null, and ShowAlertWithLocalizeKey then throws on
	/// mainUI.transform.
	/// </summary>
	public static GameObject GetMainUI()
	{
		GameObject mainUI = null;
		if (LobbyMainUI.Singleton != null)
		{
			mainUI = LobbyMainUI.Singleton._MainUI;
		}
		if (BlackSmithUI.Singleton != null)
		{
			mainUI = BlackSmithUI.Singleton._MainUI;
		}
		if (MainUIMgr.Singleton != null)
		{
			mainUI = MainUIMgr.Singleton._MainUI;
		}
		if (DungeonUI.Singleton != null)
		{
			mainUI = DungeonUI.Singleton._MainUI;
		}
		if (MiniGameMgr.Singleton != null)
		{
			mainUI = MiniGameMgr.Singleton._MainUI;
		}
		if (LeagueMgr.Singleton != null)
		{
			mainUI = LeagueMgr.Singleton._MainUI;
		}
		if (GachaMainUI.Singleton != null)
		{
			mainUI = GachaMainUI.Singleton._MainUI;
		}
		if (GameOverMgr.Singleton != null)
		{
			mainUI = GameOverMgr.Singleton._MainUI;
		}
		return mainUI;
	}

	/// <summary>
	/// Formats a stat value by stat name: percentage stats get one decimal and a % sign, flat stats
	/// go through ConvertInt with thousands separators, UniquePoint and ATKSpeed keep one decimal,
	/// IncSkillLv gets a "Lv." prefix, and HP is inserted into a localized template. An unlisted
	/// name gives an empty string.
	/// </summary>
	public static string GetPassiveValueString(string PassiveType, float Value)
	{
		string valueString = string.Empty;
		if (PassiveType.Equals("UniquePoint"))
		{
			valueString = Value.ToString("0.0");
		}
		else if (PassiveType.Equals("HP"))
		{
			// The value fills the template's {value} or {0} placeholder.
			valueString = GetLocalizeTextWithKey("회복", SimpleScript.ConvertInt(Value).ToString("n0"));
		}
		else if (PassiveType.Equals("DoubleDamage"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("ATKSpeed"))
		{
			valueString = Value.ToString("0.0");
		}
		else if (PassiveType.Equals("IncMaxHP"))
		{
			valueString = SimpleScript.ConvertInt(Value).ToString("n0");
		}
		else if (PassiveType.Equals("IncATK"))
		{
			valueString = SimpleScript.ConvertInt(Value).ToString("n0");
		}
		else if (PassiveType.Equals("IncDEF"))
		{
			valueString = SimpleScript.ConvertInt(Value).ToString("n0");
		}
		else if (PassiveType.Equals("ATK"))
		{
			valueString = SimpleScript.ConvertInt(Value).ToString("n0");
		}
		else if (PassiveType.Equals("DEF"))
		{
			valueString = SimpleScript.ConvertInt(Value).ToString("n0");
		}
		else if (PassiveType.Equals("IncCoin"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("BossAddDamage"))
		{
			valueString = SimpleScript.ConvertInt(Value).ToString("n0");
		}
		else if (PassiveType.Equals("DecBulletDamage"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("Penetration"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("Miss"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("CRI"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("IncCRIDamage"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("IncMoveSpeed"))
		{
			valueString = Value.ToString("0.0") + "%";
		}
		else if (PassiveType.Equals("IncSkillLv"))
		{
			valueString = "Lv." + Value.ToString("n0");
		}
		return valueString;
	}

	/// <summary>
	/// Builds an item like the one-argument overload, then replaces its passive with one rolled at
	/// the given point of the stat range. Codes without a row are printed and give null;
	/// non-equipment codes end up with an empty Passive because GetEquipmentRandomPassive returns
	/// null for them.
	/// </summary>
	public static ItemData MakeNewItemData(string ItemCode, float Range)
	{
		Google2u.Item_DbRow row = G2U._Item_DB.GetRow(ItemCode);
		if (row == null)
		{
			MonoBehaviour.print(ItemCode + " : 가 없습니다.");
			return null;
		}
		ItemData itemData = MakeNewItemData(ItemCode);
		Passive equipmentRandomPassive = GetEquipmentRandomPassive(ItemCode, Range);
		if (equipmentRandomPassive == null)
		{
			equipmentRandomPassive = new Passive();
		}
		itemData._PassiveData = equipmentRandomPassive;
		return itemData;
	}

	public static ObscuredFloat GetMakeItemNormalRange()
	{
		// Draws one range string from the MakeEquipment_01 gacha, takes a value from it and
		// multiplies by 0.01, so 75 becomes 0.75, the scale that MakeNewItemData's Range argument
		// uses.
		List<string> gachaResult = RunMyGacha("MakeEquipment_01", 1);
		float range = SimpleScript.RangeConvertToValue(gachaResult[0]);
		return range *= 0.01f;
	}

	/// <summary>
	/// Creates a fresh item from its row, with the level capped at the configured maximum.
	/// Equipment gets a random roll between 0.1 and 1 of its stat range, zeroed enchantments and
	/// crystal slots; every other type copies its passive straight from the row.
	/// </summary>
	public static ItemData MakeNewItemData(string ItemCode)
	{
		Google2u.Item_DbRow row = G2U._Item_DB.GetRow(ItemCode);
		int lv = Mathf.Min(row._Level, GetConfigDB()._MaxItemLevel);
		ItemData itemData = new ItemData();
		MyItemType itemTypeWithItemCode = GetItemTypeWithItemCode(ItemCode);
		if (itemTypeWithItemCode == MyItemType.Weapon || itemTypeWithItemCode == MyItemType.Shield || itemTypeWithItemCode == MyItemType.Accessori)
		{
			itemData._ItemType = itemTypeWithItemCode;
			itemData._UniquePoint = row._UniquePoint;
			itemData._ItemCode = ItemCode;
			itemData._PassiveData = GetEquipmentRandomPassive(ItemCode, UnityEngine.Random.Range(0.1f, 1f));
			itemData._EnchantCount = 0;
			itemData._EnchantATK = 0;
			itemData._EnchantDEF = 0;
			itemData._EnchantMaxHP = 0;
			itemData._Level = lv;
			// Crystal slots are level minus 2, capped at 2: level 3 gives one slot, level 4 or
			// more gives two, and levels 1 and 2 give none because the loop doesn't run for a
			// count of zero or less.
			int crystalSlotCount = (int)itemData._Level - 2;
			crystalSlotCount = Math.Min(crystalSlotCount, 2);
			for (int i = 0; i < crystalSlotCount; i++)
			{
				itemData._AdditivePassive.Add(new AdditivePassive());
			}
		}
		else
		{
			itemData._ItemCode = ItemCode;
			itemData._UniquePoint = row._UniquePoint;
			itemData._PassiveData = GetItemPassiveInDB(ItemCode);
			itemData._Level = lv;
			itemData._ItemType = itemTypeWithItemCode;
		}
		return itemData;
	}

	/// <summary>
	/// Adds 1 to the static maximum for each consecutive Char_01_Lv row; it adds to the current
	/// value, so calling it twice doubles the count.
	/// </summary>
	public static void SetMaxCharLv()
	{
		int lv = 0;
		while (true)
		{
			lv++;
			string rowName = "Char_01_Lv" + lv;
			if (G2U._Char_DB.GetRow(rowName) != null)
			{
				UserMgr._MaxCharLv++;
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// Fills the three static equipment code lists by probing six-digit codes from 000001 upward
	/// for each type, each loop stopping at its own first gap; like SetMaxCharLv it appends, so a
	/// second call adds duplicates.
	/// </summary>
	public static void SetAllEquipmentList()
	{
		int codeNumber = 0;
		while (true)
		{
			codeNumber++;
			string weaponCode = "Weapon_" + codeNumber.ToString("000000");
			if (G2U._Item_DB.GetRow(weaponCode) != null)
			{
				UserMgr._AllWeaponList.Add(weaponCode);
			}
			else
			{
				break;
			}
		}
		codeNumber = 0;
		while (true)
		{
			codeNumber++;
			string shieldCode = "Shield_" + codeNumber.ToString("000000");
			if (G2U._Item_DB.GetRow(shieldCode) != null)
			{
				UserMgr._AllShieldList.Add(shieldCode);
			}
			else
			{
				break;
			}
		}
		codeNumber = 0;
		while (true)
		{
			codeNumber++;
			string accessoriCode = "Accessori_" + codeNumber.ToString("000000");
			if (G2U._Item_DB.GetRow(accessoriCode) != null)
			{
				UserMgr._AllAccessoriList.Add(accessoriCode);
			}
			else
			{
				break;
			}
		}
	}

	public static Passive GetItemPassiveInDB(string ItemCode)
	{
		Google2u.Item_DbRow row = G2U._Item_DB.GetRow(ItemCode);
		// Copies all eighteen stat columns of the item row into a new Passive; the argument order
		// must match the Passive constructor's parameter order.
		return new Passive(row._ATK, row._DEF, row._MaxHP, row._IncMaxHP, row._ATKSpeed, row._CRI, row._IncATK, row._IncDEF, row._MoveSpeed, row._IncMoveSpeed, row._IncCRIDamage, row._IncCoin, row._BossAddDamage, row._DecBulletDamage, row._DoubleDamage, row._Penetration, row._Miss, row._IncSkillLv);
	}

	/// <summary>
	/// Describes a crystal by the first nonzero stat in this fixed order (DecBulletDamage,
	/// DoubleDamage, IncATK and so on), so a crystal with several stats shows only the first. Stats
	/// outside the list, such as ATK or ATKSpeed, aren't described, and a crystal with none gives
	/// an empty name and value.
	/// </summary>
	public static AdditivePassiveInfo GetAdditivePassiveInfo(AdditivePassive AdditivePassive)
	{
		AdditivePassiveInfo additivePassiveInfo = new AdditivePassiveInfo();
		additivePassiveInfo._PassiveName = string.Empty;
		additivePassiveInfo._Value = string.Empty;
		float passiveValue = 0f;
		if (AdditivePassive._Passive._DecBulletDamage != 0f)
		{
			passiveValue = AdditivePassive._Passive._DecBulletDamage;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.DecBulletDamage);
			additivePassiveInfo._Value = GetPassiveValueString("DecBulletDamage", passiveValue);
		}
		else if (AdditivePassive._Passive._DoubleDamage != 0f)
		{
			passiveValue = AdditivePassive._Passive._DoubleDamage;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.DoubleDamage);
			additivePassiveInfo._Value = GetPassiveValueString("DoubleDamage", passiveValue);
		}
		else if (AdditivePassive._Passive._IncATK != 0)
		{
			passiveValue = AdditivePassive._Passive._IncATK;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncATK);
			additivePassiveInfo._Value = GetPassiveValueString("IncATK", passiveValue);
		}
		else if (AdditivePassive._Passive._BossAddDamage != 0)
		{
			passiveValue = AdditivePassive._Passive._BossAddDamage;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.BossAddDamage);
			additivePassiveInfo._Value = GetPassiveValueString("BossAddDamage", passiveValue);
		}
		else if (AdditivePassive._Passive._IncCoin != 0f)
		{
			passiveValue = AdditivePassive._Passive._IncCoin;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncCoin);
			additivePassiveInfo._Value = GetPassiveValueString("IncCoin", passiveValue);
		}
		else if (AdditivePassive._Passive._CRI != 0f)
		{
			passiveValue = AdditivePassive._Passive._CRI;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.CRI);
			additivePassiveInfo._Value = GetPassiveValueString("CRI", passiveValue);
		}
		else if (AdditivePassive._Passive._IncCRIDamage != 0f)
		{
			passiveValue = AdditivePassive._Passive._IncCRIDamage;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncCRIDamage);
			additivePassiveInfo._Value = GetPassiveValueString("IncCRIDamage", passiveValue);
		}
		else if (AdditivePassive._Passive._IncDEF != 0)
		{
			passiveValue = AdditivePassive._Passive._IncDEF;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncDEF);
			additivePassiveInfo._Value = GetPassiveValueString("IncDEF", passiveValue);
		}
		else if (AdditivePassive._Passive._IncMaxHP != 0)
		{
			passiveValue = AdditivePassive._Passive._IncMaxHP;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncMaxHP);
			additivePassiveInfo._Value = GetPassiveValueString("IncMaxHP", passiveValue);
		}
		else if (AdditivePassive._Passive._Miss != 0f)
		{
			passiveValue = AdditivePassive._Passive._Miss;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.Miss);
			additivePassiveInfo._Value = GetPassiveValueString("Miss", passiveValue);
		}
		else if (AdditivePassive._Passive._IncMoveSpeed != 0f)
		{
			passiveValue = AdditivePassive._Passive._IncMoveSpeed;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncMoveSpeed);
			additivePassiveInfo._Value = GetPassiveValueString("IncMoveSpeed", passiveValue);
		}
		else if (AdditivePassive._Passive._Penetration != 0f)
		{
			passiveValue = AdditivePassive._Passive._Penetration;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.Penetration);
			additivePassiveInfo._Value = GetPassiveValueString("Penetration", passiveValue);
		}
		else if (AdditivePassive._Passive._IncSkillLv != 0)
		{
			passiveValue = AdditivePassive._Passive._IncSkillLv;
			additivePassiveInfo._PassiveName = GetPassiveName(PassiveType.IncSkillLv);
			additivePassiveInfo._Value = GetPassiveValueString("IncSkillLv", passiveValue);
		}
		return additivePassiveInfo;
	}

	/// <summary>
	/// Maps the enum name to a localization key: the base stats use their English names as keys,
	/// the others use fixed keys. Any enum value not listed returns the literal text "No
	/// PassiveName".
	/// </summary>
	public static string GetPassiveName(PassiveType Type)
	{
		string typeName = Type.ToString();
		string passiveName = string.Empty;
		if (typeName.Equals("ATK"))
		{
			passiveName = GetLocalizeTextWithKey("ATK");
		}
		else if (typeName.Equals("DEF"))
		{
			passiveName = GetLocalizeTextWithKey("DEF");
		}
		else if (typeName.Equals("CRI"))
		{
			passiveName = GetLocalizeTextWithKey("CRI");
		}
		else if (typeName.Equals("HP"))
		{
			passiveName = GetLocalizeTextWithKey("HP");
		}
		else if (typeName.Equals("MaxHP"))
		{
			passiveName = GetLocalizeTextWithKey("MaxHP");
		}
		else if (typeName.Equals("IncMaxHP"))
		{
			passiveName = GetLocalizeTextWithKey("최대 HP 증가");
		}
		else if (typeName.Equals("ATKSpeed"))
		{
			passiveName = GetLocalizeTextWithKey("공격 속도 증가");
		}
		else if (typeName.Equals("DecBulletDamage"))
		{
			passiveName = GetLocalizeTextWithKey("탄막 대미지 감소");
		}
		else if (typeName.Equals("DoubleDamage"))
		{
			passiveName = GetLocalizeTextWithKey("추가 대미지");
		}
		else if (typeName.Equals("BossAddDamage"))
		{
			passiveName = GetLocalizeTextWithKey("보스 추가 대미지");
		}
		else if (typeName.Equals("IncCoin"))
		{
			passiveName = GetLocalizeTextWithKey("골드 획득 증가");
		}
		else if (typeName.Equals("Miss"))
		{
			passiveName = GetLocalizeTextWithKey("회피 확률 증가");
		}
		else if (typeName.Equals("Penetration"))
		{
			passiveName = GetLocalizeTextWithKey("적 방어력 관통");
		}
		else if (typeName.Equals("IncCRIDamage"))
		{
			passiveName = GetLocalizeTextWithKey("치명타 대미지 증가");
		}
		else if (typeName.Equals("IncATK"))
		{
			passiveName = GetLocalizeTextWithKey("공격력 증가");
		}
		else if (typeName.Equals("IncDEF"))
		{
			passiveName = GetLocalizeTextWithKey("방어력 증가");
		}
		else if (typeName.Equals("IncSkillLv"))
		{
			passiveName = GetLocalizeTextWithKey("추가 스킬 레벨");
		}
		else
		{
			passiveName = "No PassiveName";
		}
		return passiveName;
	}

	/// <summary>
	/// For equipment only, scales the main stat by a percentage taken from the row's _StatRange:
	/// ATK for weapons, DEF for shields, IncMaxHP for accessories; all other stats keep their table
	/// values. Any other item type returns null.
	/// </summary>
	public static Passive GetEquipmentRandomPassive(string ItemCode, float Range)
	{
		MyItemType itemTypeWithItemCode = GetItemTypeWithItemCode(ItemCode);
		if (itemTypeWithItemCode == MyItemType.Accessori || itemTypeWithItemCode == MyItemType.Shield || itemTypeWithItemCode == MyItemType.Weapon)
		{
			Google2u.Item_DbRow row = G2U._Item_DB.GetRow(ItemCode);
			string statRange = row._StatRange;
			float statPercent = 0f;
			// A Range of -1 or less uses the one-argument RangeConvertToValue; any other value is
			// passed on to choose the point in the range.
			if (Range <= -1f)
			{
				statPercent = SimpleScript.RangeConvertToValue(statRange);
			}
			else
			{
				statPercent = SimpleScript.RangeConvertToValue(statRange, Range);
			}
			Passive itemPassiveInDB = GetItemPassiveInDB(ItemCode);
			if (itemTypeWithItemCode == MyItemType.Weapon)
			{
				// statPercent is a percentage: a weapon with table ATK 200 and a value of 85 ends
				// with ConvertInt(200 * 0.85) = ConvertInt(170).
				itemPassiveInDB._ATK = SimpleScript.ConvertInt((int)itemPassiveInDB._ATK * (statPercent * 0.01f));
			}
			if (itemTypeWithItemCode == MyItemType.Shield)
			{
				itemPassiveInDB._DEF = SimpleScript.ConvertInt((int)itemPassiveInDB._DEF * (statPercent * 0.01f));
			}
			if (itemTypeWithItemCode == MyItemType.Accessori)
			{
				itemPassiveInDB._IncMaxHP = SimpleScript.ConvertInt((int)itemPassiveInDB._IncMaxHP * (statPercent * 0.01f));
			}
			// A DEF of exactly 1 after scaling is raised to 2, whatever the item type.
			if ((int)itemPassiveInDB._DEF == 1)
			{
				itemPassiveInDB._DEF = 2;
			}
			return itemPassiveInDB;
		}
		return null;
	}

	public static Passive GetEquipmentRandomPassive(string ItemCode)
	{
		// Passing -1 selects the one-argument RangeConvertToValue.
		return GetEquipmentRandomPassive(ItemCode, -1f);
	}

	public static void ShowAlertWithLocalizeKey(string Text)
	{
		// Shortcut for a Normal alert with a plain key.
		ShowAlertWithLocalizeKey(AlertType.Normal, Text);
	}

	public static void ShowAlertWithLocalizeKey(string Text, params object[] Values)
	{
		// Shortcut for a Normal alert with placeholder values.
		ShowAlertWithLocalizeKey(AlertType.Normal, Text, Values);
	}

	public static StageData GetLeagueStageData(MyLeagueMode LeagueMode, bool IsItemMode)
	{
		// League stages carry only the mode flags; every other field keeps StageData's defaults.
		return new StageData
		{
			_StageMode = StageMode.League,
			_LeagueMode = LeagueMode,
			_IsItemMode = IsItemMode
		};
	}

	/// <summary>
	/// Like GetNewStageData but in Infinity mode, without the CustomData override, coin reward or
	/// gimmick roll, and with the player's cleared index for the stage's theme.
	/// </summary>
	public static StageData GetInfinityStageData(string StageCode)
	{
		StageData stageData = new StageData();
		stageData._CurrentIndex = 0;
		Google2u.Stage_DbRow row = G2U._Stage_DB.GetRow(StageCode);
		stageData._RewardExp = row._Reward_Exp;
		stageData._StageCodeList = GetStageCodeList(StageCode);
		stageData._StageMode = StageMode.Infinity;
		stageData._DeliveryData = null;
		stageData._DropItemProbability = row._Drop_Item_Probability;
		stageData._DropItemList = new List<string>(row._Drop_Item_List);
		stageData._DropItemListProbability = new List<int>(row._Drop_Item_List_Probability);
		stageData._Reward_BP = row._Reward_BP;
		// Theme numbers start at 1 while the list starts at 0, so theme 3 reads element 2; a theme
		// beyond the list's length throws.
		int theme = int.Parse(StageCode.Split(new char[] { '_' })[1]);
		stageData._InfinityStageIndex = UserMgr.Singleton._ClearInfinityStageIndex[theme - 1];
		return stageData;
	}

	public static StageData GetNewDungeonStageData(int FloorIndex)
	{
		// Alternates between two dungeon rows: an even FloorIndex uses Dungeon_01 and an odd one
		// Dungeon_02.
		int dungeonNumber = FloorIndex % 2 + 1;
		string stageCode = "Dungeon_" + dungeonNumber.ToString("00");
		Google2u.Stage_DbRow row = G2U._Stage_DB.GetRow(stageCode);
		StageData stageData = new StageData();
		stageData._RewardExp = row._Reward_Exp;
		stageData._Reward_BP = row._Reward_BP;
		stageData._CurrentIndex = 0;
		stageData._StageCodeList.Add(stageCode);
		stageData._StageMode = StageMode.Dungeon;
		// Starts at the group's first floor: index 4 with 10 floors per group starts on floor 41.
		stageData._Floor = FloorIndex * GetConfigDB()._BossDungeonFloor + 1;
		return stageData;
	}

	public static StageData GetNewStageData(string StageCode)
	{
		// A non-empty CustomData._StageCode replaces the requested code, so every call loads that
		// stage while it is set.
		if (CustomData._StageCode != null && !CustomData._StageCode.Equals(string.Empty))
		{
			StageCode = CustomData._StageCode;
		}
		StageData stageData = new StageData();
		stageData._CurrentIndex = 0;
		Google2u.Stage_DbRow row = G2U._Stage_DB.GetRow(StageCode);
		stageData._EventCode = row._Event_Code;
		stageData._RewardExp = row._Reward_Exp;
		stageData._StageCodeList = GetStageCodeList(StageCode);
		stageData._StageMode = StageMode.Adventure;
		stageData._DeliveryData = null;
		stageData._DropItemProbability = row._Drop_Item_Probability;
		// Drop lists are copied into new lists, so changes made during play don't alter the lists
		// held by the table row.
		stageData._DropItemList = new List<string>(row._Drop_Item_List);
		stageData._DropItemListProbability = new List<int>(row._Drop_Item_List_Probability);
		stageData._Reward_BP = row._Reward_BP;
		stageData._RewardCoin = row._Reward_Coin;
		stageData._GimmickType = MyGimmickType.None;
		// When the gimmick roll passes, one of the two enum values after None (1 or 2) is chosen.
		if (SimpleScript.CheckProbability(row._Gimmick_Probability))
		{
			stageData._GimmickType = (MyGimmickType)(UnityEngine.Random.Range(0, 2) + 1);
		}
		return stageData;
	}

	/// <summary>
	/// Collects every sub-stage of the given theme and part from 1 up to the first missing one,
	/// e.g. Stage_2_3_1, Stage_2_3_2 and so on; the sub-stage number in FirstStageCode is ignored.
	/// </summary>
	public static List<string> GetStageCodeList(string FirstStageCode)
	{
		List<string> stageCodeList = new List<string>();
		int theme = int.Parse(FirstStageCode.Split(new char[] { '_' })[1]);
		int part = int.Parse(FirstStageCode.Split(new char[] { '_' })[2]);
		int sub = 1;
		while (true)
		{
			string rowName = "Stage_" + theme + "_" + part + "_" + sub;
			if (G2U._Stage_DB.GetRow(rowName) == null)
			{
				break;
			}
			stageCodeList.Add(rowName);
			sub++;
		}
		return stageCodeList;
	}

	public static void ShowAlertWithLocalizeKey(AlertType Type, string Text)
	{
		GameObject mainUI = GetMainUI();
		string alertText = null;
		// Keys matched by FindString with TEST_ are shown as literal text with TEST_ removed,
		// skipping localization and its missing-key fallback.
		if (SimpleScript.FindString(Text, "TEST_"))
		{
			alertText = Text.Replace("TEST_", string.Empty);
		}
		else
		{
			alertText = I2.Loc.ScriptLocalization.Get(Text);
		}
		// Only one auto-hide alert exists at a time: an old one, found by its fixed name, is
		// destroyed before the new one is created and given that same name. Normal alerts are
		// never replaced, so they stack.
		if (Type == AlertType.AutoHide)
		{
			Transform oldAlert = mainUI.transform.FindChild("AutoHide_Alert");
			if (oldAlert != null)
			{
				UnityEngine.Object.Destroy(oldAlert.gameObject);
			}
			GameObject autoHideAlert = SimpleScript.MakeObjectWithParent("UI/AutoHide_Alert_UI", mainUI);
			autoHideAlert.name = "AutoHide_Alert";
			autoHideAlert.GetComponent<AlertUI>().ShowText(Type, alertText);
		}
		else
		{
			GameObject alert = SimpleScript.MakeObjectWithParent("UI/Alert_UI", mainUI);
			alert.GetComponent<AlertUI>().ShowText(Type, alertText);
		}
	}

	public static void ShowAlertWithLocalizeKey(AlertType Type, string Text, params object[] Values)
	{
		GameObject mainUI = GetMainUI();
		// Placeholders are filled through GetLocalizeTextWithKey, so TEST_ keys get no special
		// handling in this overload.
		string alertText = GetLocalizeTextWithKey(Text, Values);
		if (Type == AlertType.AutoHide)
		{
			Transform oldAlert = mainUI.transform.FindChild("AutoHide_Alert");
			if (oldAlert != null)
			{
				UnityEngine.Object.Destroy(oldAlert.gameObject);
			}
			GameObject autoHideAlert = SimpleScript.MakeObjectWithParent("UI/AutoHide_Alert_UI", mainUI);
			autoHideAlert.name = "AutoHide_Alert";
			autoHideAlert.GetComponent<AlertUI>().ShowText(Type, alertText);
		}
		else
		{
			GameObject alert = SimpleScript.MakeObjectWithParent("UI/Alert_UI", mainUI);
			alert.GetComponent<AlertUI>().ShowText(Type, alertText);
		}
	}

	public static int GetMaxHP(CharData CharData)
	{
		// Maximum HP is the base plus the increase; the current HP lives in a separate field.
		return (int)CharData._PassiveData._MaxHP + (int)CharData._PassiveData._IncMaxHP;
	}

	/// <summary>
	/// True if any character has the unique id equipped; the scan continues after a match, which
	/// doesn't change the result.
	/// </summary>
	public static bool CheckEquipItem(int UniqueID)
	{
		bool result = false;
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			int count = UserMgr.Singleton._CharList[i]._Equip_Item.Count;
			for (int j = 0; j < count; j++)
			{
				List<EquipItemData> equip_Item = UserMgr.Singleton._CharList[i]._Equip_Item;
				if ((int)equip_Item[j]._UniqueId == UniqueID)
				{
					result = true;
				}
			}
		}
		return result;
	}

	public static Google2u.Config_DbRow GetConfigDB()
	{
		// Every config value is read from the row named by the static UserMgr._ConfigCode, so
		// changing that code changes all tuning values at once.
		return G2U._Config_DB.GetRow(UserMgr._ConfigCode);
	}

	public static string GetStageName(string StageCode)
	{
		// Themes of 1000 and above share names with theme minus 1000 and get the Hard_01 suffix:
		// Stage_1003_2_1 reads Stage/Stage_3_2 plus the hard label. The sub-stage number is not
		// part of the name.
		string[] parts = StageCode.Split(new char[] { '_' });
		int theme = int.Parse(parts[1]);
		theme %= 1000;
		string key = "Stage/" + parts[0] + "_" + theme + "_" + parts[2];
		string localizeTextWithKey = GetLocalizeTextWithKey(key);
		if (int.Parse(parts[1]) >= 1000)
		{
			localizeTextWithKey = localizeTextWithKey + " " + GetLocalizeTextWithKey("Hard_01");
		}
		return localizeTextWithKey;
	}

	/// <summary>
	/// Dismantles an inventory item into the row's _DestroyGetItem, with the piece count read from
	/// the config list at level minus 1 (level 3 reads element 2). The item is removed before the
	/// pieces are added, and the dismantle achievement is counted. An id missing from the inventory
	/// throws on the lookup.
	/// </summary>
	public static int DestroyItem(int UniqueID)
	{
		ItemData itemDataWithUniqueID = GetItemDataWithUniqueID(UniqueID);
		string destroyGetItem = G2U._Item_DB.GetRow(itemDataWithUniqueID._ItemCode)._DestroyGetItem;
		int level = itemDataWithUniqueID._Level;
		int pieceCount = GetConfigDB()._Destroy_Get_Piece[level - 1];
		UserMgr.Singleton.RemoveItem(UniqueID);
		UserMgr.Singleton.AddItemToInventory(destroyGetItem, pieceCount);
		AddAchievementValue("Achievement_08");
		return pieceCount;
	}

	public static void OverwriteInventoryItem(int TargetUniqueID, ItemData ItemData)
	{
		// Replaces the item data in place, keeping the entry's unique id; an id missing from the
		// inventory throws because the lookup returns null.
		InventoryData inventoryDataWithUniqueID = GetInventoryDataWithUniqueID(TargetUniqueID);
		inventoryDataWithUniqueID._ItemData = ItemData;
	}

	public static int GetEquipItemBuffCost(ItemData ItemData)
	{
		float uniquePointWithItemData = GetUniquePointWithItemData(ItemData);
		// Cost is 60% of the item's score through ConvertInt, times 10, and never below 100: a
		// score of 50 gives ConvertInt(30) * 10 = 300, and a score of 10 gives 60, which is raised
		// to 100.
		int cost = SimpleScript.ConvertInt(uniquePointWithItemData * 0.6f) * 10;
		return cost = Math.Max(cost, 100);
	}

	public static void EquipItemBuffDown()
	{
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			for (int j = 0; j < charData._Equip_Item.Count; j++)
			{
				ItemData itemDataWithUniqueID = GetItemDataWithUniqueID((int)charData._Equip_Item[j]._UniqueId);
				if (itemDataWithUniqueID == null)
				{
					continue;
				}
				// Wears every equipped item down by a random 11 to 20 points (Range(10, 20) gives
				// 10 to 19, plus 1) and clamps at zero; items missing from the inventory are
				// skipped.
				itemDataWithUniqueID._BuffPoint = (int)itemDataWithUniqueID._BuffPoint - (UnityEngine.Random.Range(10, 20) + 1);
				itemDataWithUniqueID._BuffPoint = Math.Max((int)itemDataWithUniqueID._BuffPoint, 0);
			}
		}
	}

	/// <summary>
	/// Equipment scores its passive plus enchant bonuses plus each crystal's score; other items
	/// score their passive only. Enchant amounts are multiplied by the table's ATK, DEF and
	/// IncMaxHP factors and divided by 10, the same scale GetUniquePointWithPassive applies. Null
	/// gives 0 and the result is rounded to one decimal.
	/// </summary>
	public static float GetUniquePointWithItemData(ItemData ItemData)
	{
		Google2u.UniquePoint_DbRow row = G2U._UniquePoint_DB.GetRow("UniquePoint_01");
		float uniquePoint = 0f;
		if (ItemData == null)
		{
			return 0f;
		}
		if (ItemData._ItemType == MyItemType.Weapon || ItemData._ItemType == MyItemType.Shield || ItemData._ItemType == MyItemType.Accessori)
		{
			uniquePoint = GetUniquePointWithPassive(ItemData._PassiveData);
			uniquePoint = uniquePoint + (float)(int)ItemData._EnchantATK * row._ATK / 10f;
			uniquePoint = uniquePoint + (float)(int)ItemData._EnchantDEF * row._DEF / 10f;
			uniquePoint = uniquePoint + (float)(int)ItemData._EnchantMaxHP * row._IncMaxHP / 10f;
			int count = ItemData._AdditivePassive.Count;
			for (int i = 0; i < count; i++)
			{
				uniquePoint += GetUniquePointWithPassive(ItemData._AdditivePassive[i]._Passive);
			}
		}
		else
		{
			uniquePoint = GetUniquePointWithPassive(ItemData._PassiveData);
		}
		return (float)Math.Round(uniquePoint, 1);
	}

	/// <summary>
	/// Locates the item's main stat between its lowest and highest possible rolls by building the
	/// item again at Range 0 and at Range 1 and handing the three numbers to GetPointFromRangeStr.
	/// Non-equipment gives 0.
	/// </summary>
	public static float GetLevelRangeWithItemData(ItemData ItemData)
	{
		if (ItemData._ItemType == MyItemType.Weapon)
		{
			int atk = (int)MakeNewItemData(ItemData._ItemCode, 0f)._PassiveData._ATK;
			int atk2 = (int)MakeNewItemData(ItemData._ItemCode, 1f)._PassiveData._ATK;
			return SimpleScript.GetPointFromRangeStr(atk, atk2, (int)ItemData._PassiveData._ATK);
		}
		if (ItemData._ItemType == MyItemType.Shield)
		{
			int def = (int)MakeNewItemData(ItemData._ItemCode, 0f)._PassiveData._DEF;
			int def2 = (int)MakeNewItemData(ItemData._ItemCode, 1f)._PassiveData._DEF;
			return SimpleScript.GetPointFromRangeStr(def, def2, (int)ItemData._PassiveData._DEF);
		}
		if (ItemData._ItemType == MyItemType.Accessori)
		{
			int incMaxHP = (int)MakeNewItemData(ItemData._ItemCode, 0f)._PassiveData._IncMaxHP;
			int incMaxHP2 = (int)MakeNewItemData(ItemData._ItemCode, 1f)._PassiveData._IncMaxHP;
			return SimpleScript.GetPointFromRangeStr(incMaxHP, incMaxHP2, (int)ItemData._PassiveData._IncMaxHP);
		}
		return 0f;
	}

	/// <summary>
	/// Scores a passive as the sum of each stat times its factor from the UniquePoint_01 row, each
	/// term passed through ConvertInt, then divided by 10 and rounded to one decimal. ATK, DEF and
	/// IncMaxHP are first scaled by the no-buff factor, so the score reflects unbuffed equipment.
	/// </summary>
	public static float GetUniquePointWithPassive(Passive MyPassive)
	{
		float uniquePoint = 0f;
		List<int> pointList = new List<int>();
		Google2u.UniquePoint_DbRow row = G2U._UniquePoint_DB.GetRow("UniquePoint_01");
		int noBuffATK = SimpleScript.ConvertInt((int)MyPassive._ATK * GetConfigDB()._NoBuff_EquipmentValue);
		int atkPoint = SimpleScript.ConvertInt(noBuffATK * row._ATK);
		pointList.Add(atkPoint);
		int incATKPoint = SimpleScript.ConvertInt((int)MyPassive._IncATK * row._IncATK);
		pointList.Add(incATKPoint);
		int noBuffDEF = SimpleScript.ConvertInt((int)MyPassive._DEF * GetConfigDB()._NoBuff_EquipmentValue);
		int defPoint = SimpleScript.ConvertInt(noBuffDEF * row._DEF);
		pointList.Add(defPoint);
		int incDEFPoint = SimpleScript.ConvertInt((int)MyPassive._IncDEF * row._IncDEF);
		pointList.Add(incDEFPoint);
		// IncMaxHP is scored twice: once scaled by the no-buff factor and weighted with the MaxHP
		// factor, and again below with its own factor. The _MaxHP stat itself isn't scored.
		int noBuffIncMaxHP = SimpleScript.ConvertInt((int)MyPassive._IncMaxHP * GetConfigDB()._NoBuff_EquipmentValue);
		int maxHPPoint = SimpleScript.ConvertInt(noBuffIncMaxHP * row._MaxHP);
		pointList.Add(maxHPPoint);
		int incMaxHPPoint = SimpleScript.ConvertInt((int)MyPassive._IncMaxHP * row._IncMaxHP);
		pointList.Add(incMaxHPPoint);
		int decBulletDamagePoint = SimpleScript.ConvertInt((float)MyPassive._DecBulletDamage * row._DecBulletDamage);
		pointList.Add(decBulletDamagePoint);
		int doubleDamagePoint = SimpleScript.ConvertInt((float)MyPassive._DoubleDamage * row._DoubleDamage);
		pointList.Add(doubleDamagePoint);
		int bossAddDamagePoint = SimpleScript.ConvertInt((int)MyPassive._BossAddDamage * row._BossAddDamage);
		pointList.Add(bossAddDamagePoint);
		int incCoinPoint = SimpleScript.ConvertInt((float)MyPassive._IncCoin * row._IncCoin);
		pointList.Add(incCoinPoint);
		int missPoint = SimpleScript.ConvertInt((float)MyPassive._Miss * row._Miss);
		pointList.Add(missPoint);
		int penetrationPoint = SimpleScript.ConvertInt((float)MyPassive._Penetration * row._Penetration);
		pointList.Add(penetrationPoint);
		int criPoint = SimpleScript.ConvertInt((float)MyPassive._CRI * row._CRI);
		pointList.Add(criPoint);
		int atkSpeedPoint = SimpleScript.ConvertInt((float)MyPassive._ATKSpeed * row._ATKSpeed);
		pointList.Add(atkSpeedPoint);
		int incCRIDamagePoint = SimpleScript.ConvertInt((float)MyPassive._IncCRIDamage * row._IncCRIDamage);
		pointList.Add(incCRIDamagePoint);
		int moveSpeedPoint = SimpleScript.ConvertInt((float)MyPassive._MoveSpeed * row._MoveSpeed);
		pointList.Add(moveSpeedPoint);
		int incMoveSpeedPoint = SimpleScript.ConvertInt((float)MyPassive._IncMoveSpeed * row._IncMoveSpeed);
		pointList.Add(incMoveSpeedPoint);
		int incSkillLvPoint = SimpleScript.ConvertInt((int)MyPassive._IncSkillLv * row._IncSkillLv);
		pointList.Add(incSkillLvPoint);
		for (int i = 0; i < pointList.Count; i++)
		{
			uniquePoint += pointList[i];
		}
		// Terms that add up to 473 give a score of 47.3.
		return (float)Math.Round(uniquePoint / 10f, 1);
	}

	public static int ConvertPointFromRange(float Value, float Min, float Max, int MaxPoint)
	{
		// Zero or negative values give 0 points.
		if (Value <= 0f)
		{
			return 0;
		}
		int result = 0;
		float span = Max - Min;
		// Value is divided by the span without subtracting Min first: Value 5 with Min 0, Max 10
		// and MaxPoint 100 gives 50.
		result = SimpleScript.ConvertInt(Value / span * (float)MaxPoint);
		return result;
	}

	public static CharData GetCharDataWithCharBaseCode(string CharBaseCode)
	{
		// Returns the first character with the base code, or null.
		int count = UserMgr.Singleton._CharList.Count;
		for (int i = 0; i < count; i++)
		{
			if (UserMgr.Singleton._CharList[i]._CharBaseCode.Equals(CharBaseCode))
			{
				return UserMgr.Singleton._CharList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Each overload finds the item row by unique id, code or ItemData and localizes its
	/// _Name_SpriteName under ItemList/; this one throws when the id is not in the inventory.
	/// </summary>
	public static string GetItemName(int UniqueID)
	{
		ItemData itemDataWithUniqueID = GetItemDataWithUniqueID(UniqueID);
		string name_SpriteName = G2U._Item_DB.GetRow(itemDataWithUniqueID._ItemCode)._Name_SpriteName;
		return GetLocalizeTextWithKey("ItemList/" + name_SpriteName);
	}

	public static string GetItemName(string ItemCode)
	{
		string name_SpriteName = G2U._Item_DB.GetRow(ItemCode)._Name_SpriteName;
		return GetLocalizeTextWithKey("ItemList/" + name_SpriteName);
	}

	public static string GetItemName(ItemData ItemData)
	{
		string name_SpriteName = G2U._Item_DB.GetRow(ItemData._ItemCode)._Name_SpriteName;
		return GetLocalizeTextWithKey("ItemList/" + name_SpriteName);
	}

	public static string GetItemInfo(string ItemCode)
	{
		// Builds a throwaway item so info text can be shown for an item the player doesn't own;
		// equipment rolls a random passive on the way, which the info text doesn't use.
		ItemData itemData = MakeNewItemData(ItemCode);
		return GetItemInfo(itemData);
	}

	public static int GetCharSkillLv()
	{
		// The skill level bonus is the current character's IncSkillLv stat.
		return (int)GetCurrentCharData()._PassiveData._IncSkillLv;
	}

	public static List<string> RunMyGacha(string GachaBaseCode, int Count)
	{
		// Draws Count results from the codes and probabilities of BaseCode's numbered rows, paired
		// by index.
		List<string> gachaItemCodeList = GetGachaItemCodeList(GachaBaseCode);
		List<float> gachaItemProbabilityList = GetGachaItemProbabilityList(GachaBaseCode);
		return SimpleScript.MyGachaSystem(gachaItemCodeList, gachaItemProbabilityList, Count);
	}

	public static ItemData OverwriteEquipmentEnchant(ItemData MyItemData, int EnchantCount)
	{
		// Works on a Clone and re-enchants it from zero EnchantCount times, so each step's gain
		// builds on the stats left by the step before.
		ItemData itemData = MyItemData.Clone();
		itemData._EnchantCount = 0;
		itemData._EnchantATK = 0;
		itemData._EnchantDEF = 0;
		itemData._EnchantMaxHP = 0;
		for (int i = 0; i < EnchantCount; i++)
		{
			itemData = GetEnchantItemDataWithItemData(itemData);
		}
		return itemData;
	}

	public static int GetMaxEnchantCount()
	{
		// The number of enchant levels is the length of the coin cost list; GetEnchantValue
		// indexes _Enchant_Value with the current count, so that list needs at least as many
		// entries.
		return GetConfigDB()._Enchant_Coin_Cost.Count;
	}

	public static string GetItemInfo(ItemData ItemData)
	{
		// Skill info shows the skill's value at the current character's skill level; Item_000050,
		// Item_000051 and Item_000052 select the three skill types, and any other skill code falls
		// back to OneShot.
		if (ItemData._ItemType == MyItemType.Skill)
		{
			CharSkillType skillType = CharSkillType.OneShot;
			if (ItemData._ItemCode.Equals("Item_000050"))
			{
				skillType = CharSkillType.OneShot;
			}
			else if (ItemData._ItemCode.Equals("Item_000051"))
			{
				skillType = CharSkillType.AtkSpeedUp;
			}
			else if (ItemData._ItemCode.Equals("Item_000052"))
			{
				skillType = CharSkillType.ChainAttack;
			}
			string name_SpriteName = G2U._Item_DB.GetRow(ItemData._ItemCode)._Name_SpriteName;
			return GetLocalizeTextWithKey("ItemList/Info_" + name_SpriteName, GetSkillValueWithIncSkillLv(skillType, GetCharSkillLv()).ToString("0.0"));
		}
		// Consumables and materials show the row's _Etc_Value, except Item_000020, which shows the
		// configured maximum BP instead.
		if (ItemData._ItemType == MyItemType.Consume || ItemData._ItemType == MyItemType.Material)
		{
			int etc_Value = (int)G2U._Item_DB.GetRow(ItemData._ItemCode)._Etc_Value;
			string name_SpriteName2 = G2U._Item_DB.GetRow(ItemData._ItemCode)._Name_SpriteName;
			if (ItemData._ItemCode.Equals("Item_000020"))
			{
				string result = GetLocalizeTextWithKey("ItemList/Info_" + name_SpriteName2, GetConfigDB()._Max_BP_Count.ToString("n0"));
				return result;
			}
			return GetLocalizeTextWithKey("ItemList/Info_" + name_SpriteName2, etc_Value.ToString("n0"));
		}
		// All other types, including equipment, use the Info_ text with no value filled in.
		string name_SpriteName3 = G2U._Item_DB.GetRow(ItemData._ItemCode)._Name_SpriteName;
		return GetLocalizeTextWithKey("ItemList/Info_" + name_SpriteName3);
	}

	/// <summary>
	/// Each skill grows linearly from its table value per skill level: OneShot by 1.25, AtkSpeedUp
	/// by 0.5, ChainAttack by 1.5; a OneShot base of 10 at skill level 4 gives 10 + 4 * 1.25 = 15.
	/// Any other type gives 0.
	/// </summary>
	public static float GetSkillValueWithIncSkillLv(CharSkillType SkillType, int SkillLv)
	{
		float result = 0f;
		if (SkillType == CharSkillType.OneShot)
		{
			int etc_Value = (int)G2U._Item_DB.GetRow("Item_000050")._Etc_Value;
			result = etc_Value + (float)SkillLv * 1.25f;
		}
		else if (SkillType == CharSkillType.AtkSpeedUp)
		{
			int etc_Value2 = (int)G2U._Item_DB.GetRow("Item_000051")._Etc_Value;
			result = etc_Value2 + (float)SkillLv * 0.5f;
		}
		else if (SkillType == CharSkillType.ChainAttack)
		{
			int etc_Value3 = (int)G2U._Item_DB.GetRow("Item_000052")._Etc_Value;
			result = etc_Value3 + (float)SkillLv * 1.5f;
		}
		return result;
	}

	/// <summary>
	/// Equips an item on the current character, replacing an equipped item of the same type, then
	/// recomputes all stats. The id must be in the inventory, otherwise the type check throws.
	/// </summary>
	public static void EquipItem(int UniqueID)
	{
		CharData currentCharData = GetCurrentCharData();
		ItemData itemDataWithUniqueID = GetItemDataWithUniqueID(UniqueID);
		for (int i = 0; i < currentCharData._Equip_Item.Count; i++)
		{
			if (currentCharData._Equip_Item[i]._ItemType == itemDataWithUniqueID._ItemType)
			{
				currentCharData._Equip_Item.RemoveAt(i);
			}
		}
		EquipItemData equipItemData = new EquipItemData();
		equipItemData._ItemType = itemDataWithUniqueID._ItemType;
		equipItemData._UniqueId = UniqueID;
		currentCharData._Equip_Item.Add(equipItemData);
		ReloadCharStat();
	}

	public static bool EquipSkill(int CharIndex, string ItemCode)
	{
		bool result = false;
		CharData charData = UserMgr.Singleton._CharList[CharIndex];
		// The limit is _SkillSlot from the character row; false means every slot is taken, which
		// AutoEquipSkill uses to stop.
		if (charData._Equip_Skill.Count < (int)charData._SkillSlot)
		{
			charData._Equip_Skill.Add(ItemCode);
			// The item is removed from the inventory through RemoveItem with its code when it goes
			// into a slot.
			UserMgr.Singleton.RemoveItem(ItemCode);
			result = true;
		}
		return result;
	}

	public static void UnEquipSkill(int CharIndex, int Index)
	{
		// Removing a skill from its slot doesn't put the item back into the inventory.
		UserMgr.Singleton._CharList[CharIndex]._Equip_Skill.RemoveAt(Index);
	}

	public static bool EquipHpPotion(int CharIndex, string ItemCode)
	{
		bool result = false;
		// The potion limit comes from config, not from the character row; false means full, which
		// AutoEquipPotion uses to stop.
		if (UserMgr.Singleton._CharList[CharIndex]._Equip_Potion.Count < GetConfigDB()._MaxEquipHpPotionCount)
		{
			UserMgr.Singleton._CharList[CharIndex]._Equip_Potion.Add(ItemCode);
			UserMgr.Singleton.RemoveItem(ItemCode);
			result = true;
		}
		return result;
	}

	public static void UnEquipHpPotion(int CharIndex, int Index)
	{
		// Removing a potion from its slot doesn't put the item back into the inventory.
		UserMgr.Singleton._CharList[CharIndex]._Equip_Potion.RemoveAt(Index);
	}

	/// <summary>
	/// Linear search by unique id; null when the id is absent.
	/// </summary>
	public static InventoryData GetInventoryDataWithUniqueID(int UniqueID)
	{
		InventoryData result = null;
		for (int i = 0; i < UserMgr.Singleton._Inventory.Count; i++)
		{
			if ((int)UserMgr.Singleton._Inventory[i]._UniqueId == UniqueID)
			{
				result = UserMgr.Singleton._Inventory[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Removes the first matching slot on each character that has the id and recomputes stats even
	/// when nothing matched; true if any slot was removed.
	/// </summary>
	public static bool UnEquipItem(int UniqueID)
	{
		bool result = false;
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			for (int j = 0; j < charData._Equip_Item.Count; j++)
			{
				if ((int)charData._Equip_Item[j]._UniqueId == UniqueID)
				{
					result = true;
					charData._Equip_Item.RemoveAt(j);
					break;
				}
			}
		}
		ReloadCharStat();
		return result;
	}

	public static Passive GetSkinPassive(string SkinCode)
	{
		// Skins set only bonus stats; base ATK, DEF, MaxHP and MoveSpeed are not set from the skin
		// row.
		Google2u.Skin_DbRow row = G2U._Skin_DB.GetRow(SkinCode);
		return new Passive
		{
			_IncMaxHP = row._IncMaxHP,
			_IncATK = row._IncATK,
			_IncDEF = row._IncDEF,
			_ATKSpeed = row._ATKSpeed,
			_IncMoveSpeed = row._IncMoveSpeed,
			_CRI = row._CRI,
			_IncCRIDamage = row._IncCRIDamage,
			_IncCoin = row._IncCoin,
			_BossAddDamage = row._BossAddDamage,
			_DecBulletDamage = row._DecBulletDamage,
			_DoubleDamage = row._DoubleDamage,
			_Penetration = row._Penetration,
			_Miss = row._Miss,
			_IncSkillLv = row._IncSkillLv
		};
	}

	public static int GetHeroDataCount()
	{
		// Counts Hero_Sprite_01, Hero_Sprite_02 and so on under Resources up to the first asset
		// that doesn't load; every call loads the assets again.
		int spriteNumber = 0;
		while (true)
		{
			spriteNumber++;
			string path = "Character/Hero/Hero_Sprite_" + spriteNumber.ToString("00");
			if (Resources.Load(path) == null)
			{
				break;
			}
		}
		return spriteNumber - 1;
	}

	/// <summary>
	/// Rebuilds every character's stats from its base code and level, e.g. Char_01 at level 5 uses
	/// the row Char_01_Lv5; call it after any change to level, skins or equipment.
	/// </summary>
	public static void ReloadCharStat()
	{
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			string charCode = charData._CharBaseCode + "_Lv" + UserMgr.Singleton._CharList[i]._Level;
			SetCharStat(charData, charCode);
		}
	}

	/// <summary>
	/// Takes base stats from the row for this level and accumulates the passive bonus granted by
	/// every level from 1 up to it. CharCode must look like Char_01_Lv5: the third part without
	/// "Lv" gives the level, and the first two parts rebuild each earlier row name.
	/// </summary>
	public static Passive GetCharPassiveDB(string CharCode)
	{
		Passive passive = new Passive();
		int lv = int.Parse(CharCode.Split(new char[] { '_' })[2].Replace("Lv", string.Empty));
		Google2u.Char_DbRow row = G2U._Char_DB.GetRow(CharCode);
		passive._ATK = row._ATK;
		passive._ATKSpeed = row._ATKSpeed;
		passive._DEF = row._DEF;
		passive._MaxHP = row._MaxHP;
		passive._MoveSpeed = row._MoveSpeed;
		for (int i = 0; i < lv; i++)
		{
			string rowName = CharCode.Split(new char[] { '_' })[0] + "_" + CharCode.Split(new char[] { '_' })[1] + "_Lv" + (i + 1);
			Google2u.Char_DbRow row2 = G2U._Char_DB.GetRow(rowName);
			string _GetPassive_Type = row2._GetPassive_Type;
			// A level with an empty passive type grants nothing; a type not listed below is
			// ignored as well.
			if (_GetPassive_Type.Equals(string.Empty))
			{
				continue;
			}
			float _GetPassive_Value = row2._GetPassive_Value;
			if (_GetPassive_Type.Equals("IncMaxHP"))
			{
				// Integer stats pass each bonus through ConvertInt before adding; float stats add
				// the value as it is.
				passive._IncMaxHP = (int)passive._IncMaxHP + SimpleScript.ConvertInt(_GetPassive_Value);
			}
			else if (_GetPassive_Type.Equals("ATKSpeed"))
			{
				passive._ATKSpeed = (float)passive._ATKSpeed + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("CRI"))
			{
				passive._CRI = (float)passive._CRI + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("DecBulletDamage"))
			{
				passive._DecBulletDamage = (float)passive._DecBulletDamage + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("DoubleDamage"))
			{
				passive._DoubleDamage = (float)passive._DoubleDamage + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("BossAddDamage"))
			{
				passive._BossAddDamage = (int)passive._BossAddDamage + SimpleScript.ConvertInt(_GetPassive_Value);
			}
			else if (_GetPassive_Type.Equals("IncCoin"))
			{
				passive._IncCoin = (float)passive._IncCoin + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("Miss"))
			{
				passive._Miss = (float)passive._Miss + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("Penetration"))
			{
				passive._Penetration = (float)passive._Penetration + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("IncCRIDamage"))
			{
				passive._IncCRIDamage = (float)passive._IncCRIDamage + _GetPassive_Value;
			}
			else if (_GetPassive_Type.Equals("IncATK"))
			{
				passive._IncATK = (int)passive._IncATK + SimpleScript.ConvertInt(_GetPassive_Value);
			}
			else if (_GetPassive_Type.Equals("IncDEF"))
			{
				passive._IncDEF = (int)passive._IncDEF + SimpleScript.ConvertInt(_GetPassive_Value);
			}
		}
		return passive;
	}

	public static bool CheckQuestCode(MyQuestCode QuestCode)
	{
		// Returns false, advancing nothing, once today's completed count reaches the configured
		// daily limit or when there is no quest.
		if (UserMgr.Singleton._MyQuestData != null && (int)UserMgr.Singleton._MyQuestData._CompleteQuestCount >= GetConfigDB()._DailyQuestCount)
		{
			return false;
		}
		MyQuestData myQuestData = UserMgr.Singleton._MyQuestData;
		if (myQuestData == null)
		{
			return false;
		}
		// A match advances the quest by one, capped at the goal, so further calls keep returning
		// true without going past it.
		if (myQuestData._QuestCode == QuestCode)
		{
			myQuestData._CurrentValue++;
			myQuestData._CurrentValue = Math.Min((int)myQuestData._CurrentValue, (int)myQuestData._Goal);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Variant for quests tied to a target such as a monster code; both the quest code and the
	/// detail code must match. Unlike the other overload, it doesn't check the daily completion
	/// limit.
	/// </summary>
	public static bool CheckQuestCode(MyQuestCode QuestCode, string DetailCode)
	{
		MyQuestData myQuestData = UserMgr.Singleton._MyQuestData;
		if (myQuestData == null)
		{
			return false;
		}
		if (myQuestData._QuestCode == QuestCode && myQuestData._DetailCode.Equals(DetailCode))
		{
			myQuestData._CurrentValue++;
			myQuestData._CurrentValue = Math.Min((int)myQuestData._CurrentValue, (int)myQuestData._Goal);
			return true;
		}
		return false;
	}

	public static int GetSpecialDungeonIndex()
	{
		// Index of the group that holds the special floor: special floor 100 with 10 floors per
		// group gives 100 / 10 - 1 = 9.
		return GetConfigDB()._Dungeon_Speical_Floor / GetConfigDB()._BossDungeonFloor - 1;
	}

	public static string ConvertMobCodeToPrefabName(string MobCode)
	{
		// Unknown codes give an empty string instead of throwing.
		if (G2U._Monster_DB.GetRow(MobCode) == null)
		{
			return string.Empty;
		}
		return G2U._Monster_DB.GetRow(MobCode)._PrefabName;
	}

	/// <summary>
	/// Restores every floor, then marks evil floors below the special floor that ends each group of
	/// specialDungeonIndex + 1 entries.
	/// </summary>
	public static void ResetDungeonList()
	{
		int specialDungeonIndex = GetSpecialDungeonIndex();
		int count = UserMgr.Singleton._ClearDungeonFloorIndex.Count;
		for (int i = 0; i < count; i++)
		{
			UserMgr.Singleton._ClearDungeonFloorIndex[i]._Floor = true;
			UserMgr.Singleton._ClearDungeonFloorIndex[i]._EvilFloor = false;
			// With specialDungeonIndex 9, entries 9, 19, 29 and so on each trigger marking among
			// the nine entries just below them.
			if ((i + 1) % (specialDungeonIndex + 1) == 0)
			{
				SetEvilFloor(i, specialDungeonIndex);
			}
		}
	}

	/// <summary>
	/// Shuffles the SpecialFloorIndex entries just below TopIndex and marks the first 40 to 60
	/// percent of them, truncated: 9 entries times 0.4 to 0.6 is 3.6 to 5.4, so 3 to 5 evil floors.
	/// TopIndex must be at least SpecialFloorIndex so no index goes below 0.
	/// </summary>
	private static void SetEvilFloor(int TopIndex, int SpecialFloorIndex)
	{
		List<int> floorIndexList = new List<int>();
		for (int i = TopIndex - SpecialFloorIndex; i < TopIndex; i++)
		{
			floorIndexList.Add(i);
		}
		SimpleScript.ShuffleList(floorIndexList);
		int evilCount = (int)((float)SpecialFloorIndex * UnityEngine.Random.Range(0.4f, 0.6f));
		for (int j = 0; j < evilCount; j++)
		{
			int index = floorIndexList[j];
			UserMgr.Singleton._ClearDungeonFloorIndex[index]._EvilFloor = true;
		}
	}

	public static void ResetQuest()
	{
		// The integer Random.Range excludes its upper bound, so with rows Quest_01 to Quest_12 the
		// pick is 1 to 11.
		int questNumber = UnityEngine.Random.Range(1, GetQuestDBCount());
		string questCode = "Quest_" + questNumber.ToString("00");
		// Quest_08 is swapped for Quest_12 once the blacksmith has reached its last level.
		if (questCode == "Quest_08" && (int)UserMgr.Singleton._MyBlackSmith._Level >= GetBlackSmithMaxLv())
		{
			questCode = "Quest_12";
		}
		Google2u.Quest_DbRow row = G2U._Quest_DB.GetRow(questCode);
		MyQuestData myQuestData = new MyQuestData();
		// The completed count carries over from the previous quest, so an existing _MyQuestData is
		// required before the first reset.
		myQuestData._CompleteQuestCount = UserMgr.Singleton._MyQuestData._CompleteQuestCount;
		myQuestData._QuestCode = (MyQuestCode)Enum.Parse(typeof(MyQuestCode), row._Quest_Code);
		myQuestData._RewardExp = SimpleScript.RangeConvertToInt(row._Reward_Exp);
		myQuestData._Goal = SimpleScript.RangeConvertToInt(row._Goal);
		// One reward option is chosen, and the same index selects the matching count range.
		int index = UnityEngine.Random.Range(0, row._Reward_Code.Count);
		myQuestData._RewardItemCode = row._Reward_Code[index];
		myQuestData._RewardCount = SimpleScript.RangeConvertToInt(row._Reward_Count[index]);
		myQuestData._CurrentValue = 0;
		// Kill quests target a random monster the player has already seen.
		if (myQuestData._QuestCode == MyQuestCode.Kill)
		{
			myQuestData._DetailCode = GetRandomMobCodeInOpenStage();
		}
		UserMgr.Singleton._MyQuestData = myQuestData;
	}

	private static string GetRandomMobCodeInOpenStage()
	{
		string result = string.Empty;
		if (UserMgr.Singleton._MonsterBookList.Count == 0)
		{
			// Falls back to Slime_01 when no monster has been seen yet.
			result = "Slime_01";
		}
		else
		{
			result = UserMgr.Singleton._MonsterBookList[UnityEngine.Random.Range(0, UserMgr.Singleton._MonsterBookList.Count)];
		}
		return result;
	}

	private static int GetQuestDBCount()
	{
		string rowPrefix = "Quest_";
		// Counts consecutive Quest_ rows starting at 01; returns 0 when Quest_01 is missing.
		int questNumber = 1;
		while (true)
		{
			if (G2U._Quest_DB.GetRow(rowPrefix + questNumber.ToString("00")) == null)
			{
				break;
			}
			questNumber++;
		}
		return questNumber - 1;
	}

	/// <summary>
	/// Rebuilds one character's passive in a fixed order: base and level passives from the table,
	/// then each skin's bonuses, then each equipped item found in the inventory. HP is reset to the
	/// row's MaxHP.
	/// </summary>
	public static void SetCharStat(CharData MyCharData, string CharCode)
	{
		Google2u.Char_DbRow row = G2U._Char_DB.GetRow(CharCode);
		MyCharData._SkillSlot = row._Skill_Slot;
		MyCharData._PassiveData = GetCharPassiveDB(CharCode);
		MyCharData._HP = row._MaxHP;
		for (int i = 0; i < MyCharData._Skin.Count; i++)
		{
			MyCharData._PassiveData += GetSkinPassive(MyCharData._Skin[i]);
		}
		for (int j = 0; j < MyCharData._Equip_Item.Count; j++)
		{
			ItemData itemDataWithUniqueID = GetItemDataWithUniqueID((int)MyCharData._Equip_Item[j]._UniqueId);
			if (itemDataWithUniqueID == null)
			{
				continue;
			}
			Passive passive = new Passive();
			passive += itemDataWithUniqueID._PassiveData;
			// The main stats come from GetItemPassiveValue, which lowers them when the item has no
			// buff points, plus the enchant bonus; they overwrite the values copied from the item
			// passive on the line above.
			passive._ATK = GetItemPassiveValue("ATK", itemDataWithUniqueID) + (int)itemDataWithUniqueID._EnchantATK;
			passive._DEF = GetItemPassiveValue("DEF", itemDataWithUniqueID) + (int)itemDataWithUniqueID._EnchantDEF;
			passive._IncMaxHP = GetItemPassiveValue("IncMaxHP", itemDataWithUniqueID) + (int)itemDataWithUniqueID._EnchantMaxHP;
			// Crystal stats are added on top of the item's own stats.
			for (int k = 0; k < itemDataWithUniqueID._AdditivePassive.Count; k++)
			{
				passive += itemDataWithUniqueID._AdditivePassive[k]._Passive;
			}
			MyCharData._PassiveData += passive;
		}
	}

	/// <summary>
	/// Returns a clone one enchant level higher; only the type's main stat grows, and the enchant
	/// count goes up for every item type.
	/// </summary>
	public static ItemData GetEnchantItemDataWithItemData(ItemData ItemData)
	{
		ItemData itemData = ItemData.Clone();
		if (itemData._ItemType == MyItemType.Weapon)
		{
			itemData._EnchantATK += GetEnchantValue((int)itemData._PassiveData._ATK, (int)itemData._EnchantATK, (int)itemData._EnchantCount);
		}
		else if (itemData._ItemType == MyItemType.Shield)
		{
			itemData._EnchantDEF += GetEnchantValue((int)itemData._PassiveData._DEF, (int)itemData._EnchantDEF, (int)itemData._EnchantCount);
		}
		else if (itemData._ItemType == MyItemType.Accessori)
		{
			itemData._EnchantMaxHP += GetEnchantValue((int)itemData._PassiveData._IncMaxHP, (int)itemData._EnchantMaxHP, (int)itemData._EnchantCount);
		}
		itemData._EnchantCount++;
		return itemData;
	}

	private static int GetEnchantValue(int OriginValue, int EnchantValue, int EnchantCount)
	{
		// The gain is (base + enchant so far) times the factor for the current enchant count,
		// rounded to one decimal and at least 1: base 100, enchant 10 and factor 0.05 give 5.5
		// before ConvertInt. Because earlier gains count in the base, growth compounds.
		int currentValue = OriginValue + EnchantValue;
		float gain = (float)Math.Round(currentValue * G2U._Config_DB.GetRow(UserMgr._ConfigCode)._Enchant_Value[EnchantCount], 1);
		gain = Math.Max(gain, 1f);
		int result = SimpleScript.ConvertInt(gain);
		return result;
	}

	/// <summary>
	/// Returns the full stat while the item has buff points, otherwise the stat scaled by
	/// _NoBuff_EquipmentValue. An unlisted PassiveName returns 0.
	/// </summary>
	public static int GetItemPassiveValue(string PassiveName, ItemData ItemData)
	{
		int fullValue = 0;
		int noBuffValue = 0;
		if (PassiveName.Equals("ATK"))
		{
			if ((int)ItemData._BuffPoint > 0)
			{
				return (int)ItemData._PassiveData._ATK;
			}
			fullValue = (int)ItemData._PassiveData._ATK;
			noBuffValue = SimpleScript.ConvertInt((int)ItemData._PassiveData._ATK * GetConfigDB()._NoBuff_EquipmentValue);
		}
		else if (PassiveName.Equals("DEF"))
		{
			if ((int)ItemData._BuffPoint > 0)
			{
				return (int)ItemData._PassiveData._DEF;
			}
			fullValue = (int)ItemData._PassiveData._DEF;
			noBuffValue = SimpleScript.ConvertInt((int)ItemData._PassiveData._DEF * GetConfigDB()._NoBuff_EquipmentValue);
		}
		else if (PassiveName.Equals("IncMaxHP"))
		{
			if ((int)ItemData._BuffPoint > 0)
			{
				return (int)ItemData._PassiveData._IncMaxHP;
			}
			fullValue = (int)ItemData._PassiveData._IncMaxHP;
			noBuffValue = SimpleScript.ConvertInt((int)ItemData._PassiveData._IncMaxHP * GetConfigDB()._NoBuff_EquipmentValue);
		}
		// When scaling leaves a nonzero value unchanged, such as a stat of 1 staying 1, it is
		// lowered by one, so an unbuffed stat never equals its buffed value.
		if (noBuffValue != 0 && fullValue == noBuffValue)
		{
			noBuffValue--;
		}
		return noBuffValue;
	}

	/// <summary>
	/// Counts talk lines TalkCode1, TalkCode2 and so on in localization, stopping at the first
	/// lookup that comes back empty.
	/// </summary>
	public static int GetTalkDBCount(string TalkCode)
	{
		int talkNumber = 0;
		while (true)
		{
			talkNumber++;
			string key = "TalkDB/" + TalkCode + talkNumber;
			string talkText = I2.Loc.ScriptLocalization.Get(key);
			if (talkText == string.Empty)
			{
				break;
			}
		}
		return talkNumber - 1;
	}

	/// <summary>
	/// Counts Hero_Name_1, Hero_Name_2 and so on in localization; GetRandomHeroNameCodeList draws
	/// from this range.
	/// </summary>
	public static int GetHeroNameDBCount()
	{
		int nameNumber = 0;
		while (true)
		{
			nameNumber++;
			string key = "HeroNameList/Hero_Name_" + nameNumber;
			string heroName = I2.Loc.ScriptLocalization.Get(key);
			if (heroName == string.Empty)
			{
				break;
			}
		}
		return nameNumber - 1;
	}

	/// <summary>
	/// Tests whether a key exists without the fallback text and printed message of
	/// GetLocalizeTextWithKey.
	/// </summary>
	public static bool CheckLocalizeText(string Key)
	{
		string localizedText = I2.Loc.ScriptLocalization.Get(Key);
		if (localizedText == string.Empty)
		{
			return false;
		}
		return true;
	}

	public static string GetLocalizeTextWithKey(string Key)
	{
		string localizedText = I2.Loc.ScriptLocalization.Get(Key);
		// A missing key comes back as the key followed by a fixed notice, which is also printed,
		// so missing text shows up on screen instead of as a blank.
		if (localizedText == string.Empty)
		{
			localizedText = Key + ": 번역 키가 없습니다.";
			MonoBehaviour.print(localizedText);
		}
		return localizedText;
	}

	public static string GetLocalizeTextWithKey(string Key, string Value)
	{
		// Fills both {value} and {0} with the same text.
		string localizeTextWithKey = GetLocalizeTextWithKey(Key);
		localizeTextWithKey = localizeTextWithKey.Replace("{value}", Value);
		localizeTextWithKey = localizeTextWithKey.Replace("{0}", Value);
		return localizeTextWithKey;
	}

	public static string GetLocalizeTextWithKey(string Key, string Value1, string Value2)
	{
		string localizeTextWithKey = GetLocalizeTextWithKey(Key);
		localizeTextWithKey = localizeTextWithKey.Replace("{0}", Value1);
		localizeTextWithKey = localizeTextWithKey.Replace("{1}", Value2);
		return localizeTextWithKey;
	}

	/// <summary>
	/// Fills "{0}", "{1}" ... with Values in order, and "{value}" with the first one.
	/// </summary>
	public static string GetLocalizeTextWithKey(string Key, params object[] Values)
	{
		string localizeTextWithKey = GetLocalizeTextWithKey(Key);
		for (int i = 0; i < Values.Length; i++)
		{
			// Convert.ToString turns a null value into an empty string, so the placeholder is
			// simply removed.
			localizeTextWithKey = localizeTextWithKey.Replace("{" + i + "}", Convert.ToString(Values[i]));
		}
		if (Values.Length > 0)
		{
			localizeTextWithKey = localizeTextWithKey.Replace("{value}", Convert.ToString(Values[0]));
		}
		return localizeTextWithKey;
	}

	/// <summary>
	/// Orders the inventory by a key per entry: potions and skills first (-100000 plus the code
	/// number), then weapons (-90000), shields (-80000), then all else by code number alone. Equal
	/// keys put the higher item score first.
	/// </summary>
	public static void InventorySort()
	{
		UserMgr.Singleton._Inventory.Sort(delegate(InventoryData A, InventoryData B)
		{
			int aKey = 0;
			if (A._ItemData._ItemType == MyItemType.HpPotion || A._ItemData._ItemType == MyItemType.Skill)
			{
				aKey += -100000;
				aKey += int.Parse(A._ItemData._ItemCode.Split(new char[] { '_' })[1]);
			}
			else if (A._ItemData._ItemType == MyItemType.Weapon)
			{
				aKey += -90000;
				// For weapons and shields the level is appended as text before parsing:
				// Weapon_000012 at level 3 reads "000012" + "3" = "0000123", which is 123.
				aKey += int.Parse(A._ItemData._ItemCode.Split(new char[] { '_' })[1] + A._ItemData._Level);
			}
			else if (A._ItemData._ItemType == MyItemType.Shield)
			{
				aKey += -80000;
				aKey += int.Parse(A._ItemData._ItemCode.Split(new char[] { '_' })[1] + A._ItemData._Level);
			}
			else
			{
				aKey += int.Parse(A._ItemData._ItemCode.Split(new char[] { '_' })[1]);
			}
			int bKey = 0;
			if (B._ItemData._ItemType == MyItemType.HpPotion || B._ItemData._ItemType == MyItemType.Skill)
			{
				bKey += -100000;
				bKey += int.Parse(B._ItemData._ItemCode.Split(new char[] { '_' })[1]);
			}
			else if (B._ItemData._ItemType == MyItemType.Weapon)
			{
				bKey += -90000;
				bKey += int.Parse(B._ItemData._ItemCode.Split(new char[] { '_' })[1] + B._ItemData._Level);
			}
			else if (B._ItemData._ItemType == MyItemType.Shield)
			{
				bKey += -80000;
				bKey += int.Parse(B._ItemData._ItemCode.Split(new char[] { '_' })[1] + B._ItemData._Level);
			}
			else
			{
				bKey += int.Parse(B._ItemData._ItemCode.Split(new char[] { '_' })[1]);
			}
			if (aKey > bKey)
			{
				return 1;
			}
			if (aKey < bKey)
			{
				return -1;
			}
			if (aKey == bKey)
			{
				float uniquePointWithItemData = GetUniquePointWithItemData(A._ItemData);
				float uniquePointWithItemData2 = GetUniquePointWithItemData(B._ItemData);
				if (uniquePointWithItemData > uniquePointWithItemData2)
				{
					return -1;
				}
				return 1;
			}
			return 0;
		});
	}

	public static string GetCurrentCharDBCode()
	{
		// Row name of the current character in the Char table, used by GetCurrentMaxExp and
		// GetCurrentCharDataUniquePoint.
		int charIndex = (int)UserMgr.Singleton._CurrentCharIndex;
		return UserMgr.Singleton._CharList[charIndex].GetCharDBCode();
	}

	/// <summary>
	/// Linear search by unique id over the inventory; null when the id is absent.
	/// </summary>
	public static ItemData GetItemDataWithUniqueID(int UniqueID)
	{
		ItemData result = null;
		for (int i = 0; i < UserMgr.Singleton._Inventory.Count; i++)
		{
			if (UserMgr.Singleton._Inventory[i]._UniqueId.Equals(UniqueID))
			{
				result = UserMgr.Singleton._Inventory[i]._ItemData;
				break;
			}
		}
		return result;
	}

	public static CharData GetCurrentCharData()
	{
		int charIndex = (int)UserMgr.Singleton._CurrentCharIndex;
		return UserMgr.Singleton._CharList[charIndex];
	}

	public static int GetCurrentMaxExp()
	{
		string currentCharDBCode = GetCurrentCharDBCode();
		return G2U._Char_DB.GetRow(currentCharDBCode)._MaxExp;
	}

	public static MyItemType GetItemTypeWithItemCode(string ItemCode)
	{
		// An unknown code is logged and gives HpPotion, so a missing row can't be told from a
		// potion by the result alone.
		MyItemType result = MyItemType.HpPotion;
		Google2u.Item_DbRow row = G2U._Item_DB.GetRow(ItemCode);
		if (row == null)
		{
			Debug.Log("아이템이 없습니다.");
		}
		else
		{
			result = StringConvertItemType(row._Type);
		}
		return result;
	}

	public static ItemData GetItemDataWithItemCode(string ItemCode)
	{
		MyItemType itemTypeWithItemCode = GetItemTypeWithItemCode(ItemCode);
		// Only non-equipment items can be built from a code alone; equipment is logged and gives
		// null, and MakeNewItemData builds it instead.
		if (itemTypeWithItemCode != MyItemType.Weapon && itemTypeWithItemCode != MyItemType.Accessori && itemTypeWithItemCode != MyItemType.Shield)
		{
			ItemData itemData = new ItemData();
			Google2u.Item_DbRow row = G2U._Item_DB.GetRow(ItemCode);
			itemData._ItemCode = ItemCode;
			itemData._ItemType = StringConvertItemType(row._Type);
			return itemData;
		}
		Debug.Log("무기/방패/악세 타입아이템은 ItemCode만으로 ItemData를 불러올수 없습니다.");
		return null;
	}

	public static MyItemType StringConvertItemType(string ItemType)
	{
		// Enum.Parse is case-sensitive and throws on a name that isn't in MyItemType.
		return (MyItemType)Enum.Parse(typeof(MyItemType), ItemType);
	}

	/// <summary>
	/// Rolls raw damage from 90% of total attack up to total attack inclusive, adds the boss bonus
	/// against bosses, then subtracts the target's total defense minus the share ignored by
	/// penetration. ATK 100 rolls 90 to 100; DEF 40 with Penetration 25 ignores 10, so a roll of 95
	/// becomes 65.
	/// </summary>
	public static int GetDamage(CharData Atker, CharData Target, MyCharType TargetType)
	{
		int damage = UnityEngine.Random.Range(GetMinATK(Atker), (int)Atker._PassiveData._ATK + (int)Atker._PassiveData._IncATK + 1);
		if (TargetType == MyCharType.Boss && (int)Atker._PassiveData._BossAddDamage > 0)
		{
			damage += (int)Atker._PassiveData._BossAddDamage;
		}
		int def = (int)Target._PassiveData._DEF + (int)Target._PassiveData._IncDEF;
		int ignoredDef = SimpleScript.ConvertInt(def * Atker._PassiveData._Penetration * 0.01f);
		damage = damage - (def - ignoredDef);
		// _Min_Damage holds a threshold at [0] and a range at [1]: results below the threshold are
		// replaced by a value drawn from that range.
		int minDamage = int.Parse(GetConfigDB()._Min_Damage[0]);
		if (damage < minDamage)
		{
			damage = SimpleScript.RangeConvertToInt(GetConfigDB()._Min_Damage[1]);
		}
		return damage;
	}

	/// <summary>
	/// Returns 0 when no critical happens, otherwise damage times 1.5 plus IncCRIDamage percent:
	/// IncCRIDamage 20 makes the factor 1.7, so 100 damage becomes 170. The same minimum-damage
	/// rule as GetDamage applies.
	/// </summary>
	public static int GetCriticalDamage(CharData Atker, int Damage)
	{
		int critDamage = 0;
		float cRI = Atker._PassiveData._CRI;
		if (cRI > 0f && SimpleScript.CheckProbability(cRI))
		{
			float critFactor = 1.5f + Atker._PassiveData._IncCRIDamage * 0.01f;
			critDamage = SimpleScript.ConvertInt(Damage * critFactor);
			int minDamage = int.Parse(GetConfigDB()._Min_Damage[0]);
			if (critDamage < minDamage)
			{
				critDamage = SimpleScript.RangeConvertToInt(GetConfigDB()._Min_Damage[1]);
			}
		}
		return critDamage;
	}

	public static int GetMinATK(CharData CharData)
	{
		// 90% of total attack, the low end of GetDamage's roll.
		int atk = (int)CharData._PassiveData._ATK + (int)CharData._PassiveData._IncATK;
		atk = SimpleScript.ConvertInt(atk * 0.9f);
		return atk;
	}

	public static int MakeUniqueItemId()
	{
		int result = -1;
		while (true)
		{
			bool isUsed = false;
			// Draws random ids from 1 to int.MaxValue - 1 until one isn't used by any inventory
			// entry; ids of items outside the inventory are not checked.
			int uniqueId = UnityEngine.Random.Range(1, int.MaxValue);
			for (int i = 0; i < UserMgr.Singleton._Inventory.Count; i++)
			{
				if ((int)UserMgr.Singleton._Inventory[i]._UniqueId == uniqueId)
				{
					isUsed = true;
					break;
				}
			}
			if (!isUsed)
			{
				result = uniqueId;
				break;
			}
		}
		return result;
	}

	public static void ResetMainSceneData()
	{
		// Clears per-run totals and the stage data before a new stage starts.
		MainSceneMgr._PlayTime = 0L;
		MainSceneMgr._GetCoin = 0;
		MainSceneMgr._GetItemList.Clear();
		MainSceneMgr._StageData.Clear();
	}
}
