/*
 * Runs once when the stage-clear scene object starts: it freezes every unit on the field, grants
 * the rewards for the stage just finished, and fills in the result panels for whichever of four
 * stage modes MainSceneMgr._StageData reports. Static state in MainSceneMgr (stage data, play
 * time, collected coins and items, loop counters) is read for display, credited to UserMgr, and
 * reset before any next run. Coroutines stagger the visual reveals, read and write a remote
 * per-theme best record in infinity mode, and, while looping is active, count down five seconds
 * before reloading the NextMap scene. The public methods are button handlers that ignore
 * multi-touch.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;
using SA.Analytics.Google;
using SA.Common.Pattern;
using SA.Common.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageClearUI : MonoBehaviour
{
	/// <summary>
	/// Top panels: ShowUI turns on exactly one of _DungeonUI, _NormalUI or _InfinityUI; the reward
	/// panels below are turned on by Start according to the stage mode.
	/// </summary>
	public GameObject _DungeonUI;

	public GameObject _NormalUI;

	public GameObject _InfinityUI;

	public GameObject _AdventureRewardUI;

	public GameObject _DeliveryRewardUI;

	public GameObject _DungeonRewardUI;

	public GameObject _InfinityRewardUI;

	/// <summary>
	/// Filled by ShowInfo from the finished run's totals.
	/// </summary>
	public UILabel _PlayTimeLabel;

	public UILabel _GetCoinLabel;

	public UILabel _GetExpLabel;

	/// <summary>
	/// Parent transforms for the display-only characters spawned by MakePlayer and MakeHero.
	/// </summary>
	public GameObject _PlayerSlot;

	public GameObject _HeroSlot;

	public GameObject _PlayerTalk;

	public GameObject _HeroTalk;

	public UIProgressBar _CurrentExpProgressBar;

	public UILabel _CurrentExpPercentLabel;

	public GameObject _LevelUpEffect;

	public UILabel _BPLabel;

	/// <summary>
	/// Set by ShowGetItemList just before it starts ItemListOn, which reads it as its first step,
	/// so the panel in use when the coroutine begins is the one whose grid is revealed.
	/// </summary>
	private GameObject _ItemListRewardUI;

	private void Start()
	{
		Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkIpYao-NQGEAIQBA");
		NextMapMgr._LoadingOn = true;
		// WaitForSeconds runs on scaled time, so the reveal and reward coroutines started below
		// would stall if the time scale were left at zero.
		Time.timeScale = 1f;
		// Units are held before any reward or UI work, so nothing on the field keeps acting behind
		// the result screen; players are also put into safe mode.
		this.HoldAllMonster();
		MyUtil.HoldAllHero();
		this.HoldAllPlayer(true);
		this.ShowUI();
		MyUtil.EquipItemBuffDown();
		MyUtil.MinusFreePetValue();
		MyUtil.SetAutoEquipItemBuff();
		// Coin and experience are credited here for every mode, before the mode-specific branch.
		this.ShowInfo();
		this.MakePlayer();
		// Adventure and Delivery grant the stage's BP item and save at the end of their branch;
		// Infinity and Dungeon take their own reward paths.
		if (MainSceneMgr._StageData._StageMode == StageMode.Adventure)
		{
			this.GetBP();
			this._AdventureRewardUI.SetActive(true);
			this.AddClearStageCode();
			this.ShowGetItemList(this._AdventureRewardUI);
			this.ShowPlayerTalk(MainSceneMgr._StageData._StageMode);
			MyUtil.AddAchievementValue("Achievement_12");
			MyUtil.CheckQuestCode(MyQuestCode.Clear_Stage_01);
			// Coroutines are started by name, so the string must match the method name exactly.
			base.StartCoroutine("CheckLoopAdventurePlay");
			UserMgr.Singleton.SaveUserData();
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Delivery)
		{
			this.GetBP();
			this._DeliveryRewardUI.SetActive(true);
			this.ShowGetItemList(this._DeliveryRewardUI);
			this.MakeHero();
			this.GetDeliveryReward();
			this.ShowPlayerTalk(MainSceneMgr._StageData._StageMode);
			MyUtil.AddAchievementValue("Achievement_06");
			MyUtil.CheckQuestCode(MyQuestCode.Clear_Stage_01);
			UserMgr.Singleton.SaveUserData();
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Infinity)
		{
			this._InfinityRewardUI.SetActive(true);
			this.ShowGetItemList(this._InfinityRewardUI);
			this.AddInfinityStageIndex();
			base.StartCoroutine("GetThemeBestChar");
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon)
		{
			this._DungeonRewardUI.SetActive(true);
			// While a dungeon loop is running, the manual loop button is dimmed and disabled,
			// because CheckLoopDungeonPlay will hide it and restart on its own.
			if (MainSceneMgr._LoopDungeonIndex != -1)
			{
				Transform loopPlayBtn = this._DungeonRewardUI.transform.FindChild("LoopPlay");
				loopPlayBtn.GetComponent<UISprite>().alpha = 0.5f;
				loopPlayBtn.GetComponent<UIButton>().enabled = false;
			}
			MyUtil.AddAchievementValue("Achievement_04");
			// The special reward is granted at once, while GetDungeonReward reveals its box after
			// a delay; DungeonClear updates and saves progress without waiting for either.
			this.GetDungeonSpecialReward();
			base.StartCoroutine("GetDungeonReward");
			this.DungeonClear();
			base.StartCoroutine("CheckLoopDungeonPlay");
		}
	}

	/// <summary>
	/// Null entries are skipped; Unity's overloaded == also treats destroyed objects as null.
	/// </summary>
	private void HoldAllPlayer(bool SafeMode)
	{
		int count = MainSceneMgr.Singleton._PlayerList.Count;
		for (int i = 0; i < count; i++)
		{
			if (!(MainSceneMgr.Singleton._PlayerList[i] == null))
			{
				Player player = MainSceneMgr.Singleton._PlayerList[i].GetComponent<Player>();
				player.Hold();
				player.SetSafeMode(SafeMode);
			}
		}
	}

	private void HoldAllMonster()
	{
		int count = MainSceneMgr.Singleton._MonsterList.Count;
		for (int i = 0; i < count; i++)
		{
			if (!(MainSceneMgr.Singleton._MonsterList[i] == null))
			{
				Monster monster = MainSceneMgr.Singleton._MonsterList[i].GetComponent<Monster>();
				monster.Hold();
			}
		}
	}

	/// <summary>
	/// Adds _Reward_BP units of a fixed item code and shows the count with culture group separators
	/// (1234 becomes "1,234" in an English culture).
	/// </summary>
	private void GetBP()
	{
		string itemCode = "Item_000020";
		int bP = MainSceneMgr._StageData._Reward_BP;
		UserMgr.Singleton.AddItemToInventory(itemCode, bP);
		this._BPLabel.text = bP.ToString("n0");
	}

	/// <summary>
	/// The theme number is the second '_' field of the first stage code, e.g. "Stage_3_..." gives
	/// 3. An empty remote file means no record exists, so this run's record is uploaded. Otherwise
	/// the unzipped JSON is compared with this run's _InfinityStageIndex, and an upload happens
	/// only when this run is strictly further. The Loading indicator is hidden here on error or
	/// no-upload, and by SetThemeBestChar after an upload.
	/// </summary>
	private IEnumerator GetThemeBestChar()
	{
		this._InfinityUI.transform.FindChild("Loading").gameObject.SetActive(true);
		string stageCode = MainSceneMgr._StageData._StageCodeList[0];
		int themeNum = int.Parse(stageCode.Split(new char[]
		{
			'_'
		})[1]);
		string url = "https://game-data.example/IB/TXT/Theme_" + themeNum.ToString() + "_BestChar_" + MyUtil.GetCountryCode() + ".txt";
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			if (www.text.Equals(string.Empty))
			{
				base.StartCoroutine("SetThemeBestChar");
			}
			else
			{
				string zippedText = www.text.Trim();
				MyThemeBestCharData myThemeBestCharData = JsonReader.Deserialize<MyThemeBestCharData>(Zipper.UnzipString(zippedText));
				// A tie keeps the stored record: stored 12 against current 12 hides Loading
				// without uploading.
				if (myThemeBestCharData._PotalNum >= MainSceneMgr._StageData._InfinityStageIndex)
				{
					this._InfinityUI.transform.FindChild("Loading").gameObject.SetActive(false);
				}
				else
				{
					base.StartCoroutine("SetThemeBestChar");
				}
			}
		}
		else
		{
			this._InfinityUI.transform.FindChild("Loading").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the record from the nickname, current portal index, current skin prefab code, one
	/// item code per equipped item and the unique point, then posts it as zipped JSON to the same
	/// per-theme, per-country file name that GetThemeBestChar reads.
	/// </summary>
	private IEnumerator SetThemeBestChar()
	{
		MyThemeBestCharData _MyData = new MyThemeBestCharData();
		_MyData._Nick = (string)UserMgr.Singleton._Nick;
		_MyData._PotalNum = MainSceneMgr._StageData._InfinityStageIndex;
		_MyData._CharPrefabCode = (string)MyUtil.GetCurrentCharData()._Skin[(int)MyUtil.GetCurrentCharData()._CurrentSkinIndex];
		CharData _CharData = MyUtil.GetCurrentCharData();
		for (int i = 0; i < _CharData._Equip_Item.Count; i++)
		{
			int uniqueId = (int)_CharData._Equip_Item[i]._UniqueId;
			string itemCode = MyUtil.GetItemDataWithUniqueID(uniqueId)._ItemCode;
			_MyData._EquipItemCode.Add(itemCode);
		}
		_MyData._UniquePoint = MyUtil.GetCurrentCharDataUniquePoint();
		string stageCode = MainSceneMgr._StageData._StageCodeList[0];
		int _Theme = int.Parse(stageCode.Split(new char[]
		{
			'_'
		})[1]);
		string _TxtFileName = "Theme_" + _Theme.ToString() + "_BestChar_" + MyUtil.GetCountryCode() + ".txt";
		string _Url = "https://game-data.example/IB/set_text.php";
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField("file", "TXT/" + _TxtFileName);
		_WwwForm.AddField("data", Zipper.ZipString(JsonWriter.Serialize(_MyData)));
		WWW _www = new WWW(_Url, _WwwForm);
		yield return _www;
		// Only a successful post shows the alert; Loading is hidden either way.
		if (_www.error == null)
		{
			MyUtil.ShowAlertWithLocalizeKey("Alert_02");
		}
		this._InfinityUI.transform.FindChild("Loading").gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the item code of the first equipped item with the given type, or an empty string
	/// when none matches.
	/// </summary>
	private string GetMyEquipmentCode(MyItemType ItemType)
	{
		CharData currentCharData = MyUtil.GetCurrentCharData();
		for (int i = 0; i < currentCharData._Equip_Item.Count; i++)
		{
			EquipItemData equipItemData = currentCharData._Equip_Item[i];
			if (equipItemData._ItemType == ItemType)
			{
				ItemData itemDataWithUniqueID = MyUtil.GetItemDataWithUniqueID((int)equipItemData._UniqueId);
				return itemDataWithUniqueID._ItemCode;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The count comes from the dungeon DB row for this floor; the item is one of two codes chosen
	/// evenly, since the integer Random.Range excludes its upper bound and yields 0 or 1.
	/// </summary>
	private void GetDungeonSpecialReward()
	{
		int floor = MainSceneMgr._StageData._Floor;
		string dungeonDBCode = MyUtil.GetDungeonDBCode(floor);
		int specialReward = G2U._Dungeon_DB.GetRow(dungeonDBCode)._Special_Reward;
		ObscuredString[] sandCodes = new ObscuredString[]
		{
			"Item_000060",
			"Item_000061"
		};
		ObscuredString itemCode = sandCodes[UnityEngine.Random.Range(0, sandCodes.Length)];
		GameObject slotObj = this._DungeonRewardUI.transform.FindChild("RewardSand/Slot").gameObject;
		ItemData itemData = UserMgr.Singleton.AddItemToInventory((string)itemCode, specialReward);
		// When the inventory add returns null, no icon or name is shown.
		if (itemData == null)
		{
			return;
		}
		GameObject iconObj = SimpleScript.MakeObjectWithParent("Item/Itemicon", slotObj);
		iconObj.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.SpriteWithCount, itemData, specialReward);
		UILabel nameLabel = this._DungeonRewardUI.transform.FindChild("RewardSand/Name").GetComponent<UILabel>();
		nameLabel.text = MyUtil.GetItemName(itemData);
	}

	/// <summary>
	/// A nonzero floor that is a multiple of 100 shows the gold box, others the silver box: floor
	/// 200 is gold, floor 150 silver.
	/// </summary>
	private IEnumerator GetDungeonReward()
	{
		int _Floor = (int)MainSceneMgr._StageData._Floor;
		int _Index = _Floor / MyUtil.GetConfigDB()._BossDungeonFloor - 1;
		bool _isGoldBox = false;
		if (_Floor != 0 && _Floor % 100 == 0)
		{
			_isGoldBox = true;
		}
		GameObject _RewardBox = null;
		if (_isGoldBox)
		{
			_RewardBox = this._DungeonRewardUI.transform.FindChild("Box/GoldBox").gameObject;
		}
		else
		{
			_RewardBox = this._DungeonRewardUI.transform.FindChild("Box/SilverBox").gameObject;
		}
		_RewardBox.SetActive(true);
		// The box plays alone for 1.5 seconds before the rewarded item appears.
		yield return new WaitForSeconds(1.5f);
		this._DungeonRewardUI.transform.FindChild("Box/RewardItem").gameObject.SetActive(true);
		string _DungeonDBCode = MyUtil.GetDungeonDBCode(_Floor);
		string _GachaCode = G2U._Dungeon_DB.GetRow(_DungeonDBCode)._Gacha_Code;
		// One gacha draw returns a string such as "Item_X(3)": the part before '(' is the item
		// code, and the rest with ')' removed is handed to RangeConvertToInt for the count.
		List<string> _Result = MyUtil.RunMyGacha(_GachaCode, 1);
		string _Result_ItemCode = _Result[0].Split(new char[]
		{
			'('
		})[0];
		int _Result_Count = SimpleScript.RangeConvertToInt(_Result[0].Split(new char[]
		{
			'('
		})[1].Replace(")", string.Empty));
		GameObject _ItemSlot = this._DungeonRewardUI.transform.FindChild("Box/RewardItem/Slot").gameObject;
		GameObject _Item = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemSlot);
		ItemIcon _ItemIcon = _Item.GetComponent<ItemIcon>();
		_ItemIcon.SetItemIconWithItemCode(MyItemIconType.SpriteWithCount, _Result_ItemCode, _Result_Count);
		GameObject _ItemNameObj = this._DungeonRewardUI.transform.FindChild("Box/ItemName").gameObject;
		_ItemNameObj.SetActive(true);
		_ItemNameObj.GetComponent<UILabel>().text = MyUtil.GetItemName(_ItemIcon.GetItemCode());
		ItemData _ItemData = UserMgr.Singleton.AddItemToInventory(_Result_ItemCode, _Result_Count);
		// The icon is already shown before the add; a null result only raises the Err_07 alert,
		// and the data is saved on both paths.
		if (_ItemData == null)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_07");
			UserMgr.Singleton.SaveUserData();
		}
		else
		{
			UserMgr.Singleton.SaveUserData();
		}
	}

	private void ShowUI()
	{
		if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon)
		{
			int floor = (int)MainSceneMgr._StageData._Floor;
			this._DungeonUI.SetActive(true);
			// The title comes from a localization key formatted with the floor number.
			this._DungeonUI.transform.FindChild("Title/Text").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("마왕의 탑 {0}F층 돌파!", floor.ToString("n0"));
		}
		else if (MainSceneMgr._StageData._StageMode == StageMode.Infinity)
		{
			this._InfinityUI.SetActive(true);
		}
		else
		{
			this._NormalUI.SetActive(true);
		}
	}

	/// <summary>
	/// The entry index is floor / _BossDungeonFloor - 1; with _BossDungeonFloor 10, floor 30 gives
	/// index 2. Both flags of that entry are cleared. When it is the last entry, a new
	/// MyDungeonData is appended, which gives StartLoopDungeonPlay an entry at index + 1, and an
	/// analytics event labelled index * _BossDungeonFloor + "F" ("20F" here) is sent.
	/// </summary>
	private void DungeonClear()
	{
		int floorIndex = (int)MainSceneMgr._StageData._Floor / MyUtil.GetConfigDB()._BossDungeonFloor - 1;
		UserMgr.Singleton._ClearDungeonFloorIndex[floorIndex]._Floor = false;
		UserMgr.Singleton._ClearDungeonFloorIndex[floorIndex]._EvilFloor = false;
		if (floorIndex == UserMgr.Singleton._ClearDungeonFloorIndex.Count - 1)
		{
			UserMgr.Singleton._ClearDungeonFloorIndex.Add(new MyDungeonData());
			Manager.Client.SendEventHit("DungeonClear", floorIndex * MyUtil.GetConfigDB()._BossDungeonFloor + "F", string.Empty, 1, false);
		}
		ActionAlarm.Singleton.SetActionAlarm(ActionAlarmType.Dungeon, MainSceneMgr._StageData._Floor.ToString("n0"));
		UserMgr.Singleton.SaveUserData();
	}

	/// <summary>
	/// Credits the delivery's coin and key rewards, then marks the delivery cleared and no longer
	/// accepted, so it is not left active.
	/// </summary>
	private void GetDeliveryReward()
	{
		UILabel coinLabel = this._DeliveryRewardUI.transform.FindChild("GetCoin").GetComponent<UILabel>();
		UILabel keyLabel = this._DeliveryRewardUI.transform.FindChild("GetKey").GetComponent<UILabel>();
		UserMgr.Singleton.AddCoin((int)MainSceneMgr._StageData._DeliveryData._RewardCoin);
		UserMgr.Singleton.AddKey((int)MainSceneMgr._StageData._DeliveryData._RewardKey);
		MainSceneMgr._StageData._DeliveryData._Clear = true;
		MainSceneMgr._StageData._DeliveryData._Accept = false;
		coinLabel.text = MainSceneMgr._StageData._DeliveryData._RewardCoin.ToString("n0");
		keyLabel.text = MainSceneMgr._StageData._DeliveryData._RewardKey.ToString("n0");
	}

	/// <summary>
	/// Spawns the current character's prefab as a static sprite with attacks stopped, rotated -90
	/// degrees on X and placed at the slot's origin.
	/// </summary>
	private void MakePlayer()
	{
		CharData currentCharData = MyUtil.GetCurrentCharData();
		string charCode = currentCharData.GetCharCode();
		GameObject playerObj = SimpleScript.MakeObjectWithParent("Character/MyChar/" + charCode, this._PlayerSlot);
		Player player = playerObj.GetComponent<Player>();
		player.SetCharDataWithCharType(currentCharData, MyCharType.Player);
		player.SetJustSprite();
		player._AtkStop = true;
		playerObj.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
		playerObj.transform.localPosition = Vector3.zero;
	}

	private void MakeHero()
	{
		// Reads the first hero code from the delivery's hero list, so that list must not be empty;
		// the prefab is fixed and only its sprite changes.
		string heroCode = MainSceneMgr._StageData._DeliveryData._HeroList[0];
		GameObject heroObj = SimpleScript.MakeObjectWithParent("Character/Hero/Hero_01", this._HeroSlot);
		heroObj.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
		heroObj.GetComponent<Hero>().SetHeroSprtie(heroCode);
		heroObj.GetComponent<Hero>().SetJustSprite();
		this.ShowHeroTalk();
	}

	/// <summary>
	/// Random.Range(0, 5) gives 0 to 4, so the talk keys run from _1 to _5. For any other mode the
	/// bubble is shown with its text unchanged.
	/// </summary>
	private void ShowPlayerTalk(StageMode MyStageMode)
	{
		this._PlayerTalk.SetActive(true);
		if (MyStageMode == StageMode.Adventure)
		{
			int talkIndex = UnityEngine.Random.Range(0, 5) + 1;
			string talkKey = "StageClear_Player_Adventure_Talk_" + talkIndex.ToString();
			this._PlayerTalk.GetComponentInChildren<UILabel>().text = MyUtil.GetLocalizeTextWithKey("TalkDB/" + talkKey);
		}
		else if (MyStageMode == StageMode.Delivery)
		{
			int talkIndex = UnityEngine.Random.Range(0, 5) + 1;
			string talkKey = "StageClear_Player_Delivery_Talk_" + talkIndex.ToString();
			this._PlayerTalk.GetComponentInChildren<UILabel>().text = MyUtil.GetLocalizeTextWithKey("TalkDB/" + talkKey);
		}
	}

	private void ShowHeroTalk()
	{
		this._HeroTalk.SetActive(true);
		int talkIndex = UnityEngine.Random.Range(0, 5) + 1;
		string talkKey = "StageClear_Hero_Talk_" + talkIndex.ToString();
		this._HeroTalk.GetComponentInChildren<UILabel>().text = MyUtil.GetLocalizeTextWithKey("TalkDB/" + talkKey);
	}

	/// <summary>
	/// One slot is spawned per collected item and the grid is repositioned once after all are
	/// added; an empty list shows NoGetItemInfo instead.
	/// </summary>
	private void ShowGetItemList(GameObject RewardUI)
	{
		GameObject grid = RewardUI.transform.FindChild("FindItemList/Grid").gameObject;
		for (int i = 0; i < MainSceneMgr._GetItemList.Count; i++)
		{
			ItemData itemData = MainSceneMgr._GetItemList[i];
			GameObject slotObj = SimpleScript.MakeObjectWithParent("UI/MainScene/GetItemSlot", grid);
			slotObj.GetComponent<GetItemSlot>().SetItemData(itemData);
		}
		grid.GetComponent<UIGrid>().Reposition();
		GameObject noItemInfo = RewardUI.transform.FindChild("NoGetItemInfo").gameObject;
		if (MainSceneMgr._GetItemList.Count == 0)
		{
			noItemInfo.SetActive(true);
		}
		else
		{
			noItemInfo.SetActive(false);
		}
		this._ItemListRewardUI = RewardUI;
		base.StartCoroutine("ItemListOn");
	}

	/// <summary>
	/// After half a second, turns the grid's children on one by one 0.2 seconds apart: with four
	/// items the last appears at 0.5 + 3 × 0.2 = 1.1 seconds.
	/// </summary>
	private IEnumerator ItemListOn()
	{
		GameObject _GetItemGrid = this._ItemListRewardUI.transform.FindChild("FindItemList/Grid").gameObject;
		yield return new WaitForSeconds(0.5f);
		int i = 0;
		while (i < _GetItemGrid.transform.childCount)
		{
			_GetItemGrid.transform.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			i++;
		}
	}

	private void ShowInfo()
	{
		this._PlayTimeLabel.text = SimpleScript.ConvertToTime(MainSceneMgr._PlayTime);
		// The label shows the stage reward plus the coins collected during play, but only the
		// stage reward is credited here: 100 + 35 shows "135" while AddCoin receives 100.
		this._GetCoinLabel.text = ((int)MainSceneMgr._StageData._RewardCoin + MainSceneMgr._GetCoin).ToString("n0");
		UserMgr.Singleton.AddCoin(MainSceneMgr._StageData._RewardCoin);
		int rewardExp = MainSceneMgr._StageData._RewardExp;
		this._GetExpLabel.text = rewardExp.ToString("n0");
		// A true result from AddExp starts the level-up UI and draws the bar full.
		if (UserMgr.Singleton.AddExp(rewardExp))
		{
			base.StartCoroutine("ShowLevelUI");
			this._LevelUpEffect.SetActive(true);
			this._CurrentExpProgressBar.value = 1f;
			this._CurrentExpPercentLabel.text = "100%";
		}
		else
		{
			CharData currentCharData = MyUtil.GetCurrentCharData();
			int currentMaxExp = MyUtil.GetCurrentMaxExp();
			this._CurrentExpProgressBar.value = (float)currentCharData._Exp / (float)currentMaxExp;
			// The percent is truncated, not rounded: 37 of 50 gives 0.74, shown as "74%", and
			// 0.999 shows "99%".
			this._CurrentExpPercentLabel.text = Math.Truncate((double)(this._CurrentExpProgressBar.value * 100f)).ToString("n0") + "%";
			// At or above the level cap the bar is forced full regardless of stored experience.
			if ((int)currentCharData._Level >= UserMgr._MaxCharLv)
			{
				this._CurrentExpProgressBar.value = 1f;
				this._CurrentExpPercentLabel.text = "100%";
			}
		}
	}

	/// <summary>
	/// After a short delay, spawns the level-up UI under the main UI and sets _Go on the main
	/// character's Player to false.
	/// </summary>
	private IEnumerator ShowLevelUI()
	{
		yield return new WaitForSeconds(0.1f);
		SimpleScript.MakeObjectWithParent("UI/LevelUp_UI", MyUtil.GetMainUI());
		MainSceneMgr.Singleton._MyChar.GetComponent<Player>()._Go = false;
	}

	/// <summary>
	/// Theme numbers start at 1, so theme n uses slot n - 1. The alarm payload is the theme and the
	/// count before this clear: theme 3 going from 4 to 5 sends "3@4".
	/// </summary>
	private void AddInfinityStageIndex()
	{
		string stageCode = MainSceneMgr._StageData._StageCodeList[0];
		int themeNum = int.Parse(stageCode.Split(new char[]
		{
			'_'
		})[1]);
		UserMgr.Singleton._ClearInfinityStageIndex[themeNum - 1]++;
		ActionAlarm.Singleton.SetActionAlarm(ActionAlarmType.PotalClear, themeNum.ToString() + "@" + ((int)UserMgr.Singleton._ClearInfinityStageIndex[themeNum - 1] - 1).ToString("n0"));
	}

	/// <summary>
	/// Fields 1 and 2 of the stage code are the theme and stage numbers, e.g. "Stage_2_10_1" gives
	/// theme 2, stage 10. Everything below runs only when the next stage is not yet open, so
	/// replaying a cleared stage grants no clear reward again.
	/// </summary>
	private void AddClearStageCode()
	{
		string stageCode = MainSceneMgr._StageData._StageCodeList[0];
		string nextStageCode = MyUtil.GetNextStageCode(stageCode);
		int themeNum = int.Parse(stageCode.Split(new char[]
		{
			'_'
		})[1]);
		int stageNum = int.Parse(stageCode.Split(new char[]
		{
			'_'
		})[2]);
		if (!SimpleScript.FindList<ObscuredString>(UserMgr.Singleton._OpenStageList, nextStageCode))
		{
			Manager.Client.SendEventHit("StageClear", nextStageCode, string.Empty, 1, false);
			// A next code with no stage DB row is not unlocked; the NoStage_01 alert shows and
			// _NewStageCode becomes "none".
			if (G2U._Stage_DB.GetRow(nextStageCode) != null)
			{
				UserMgr.Singleton._OpenStageList.Add(nextStageCode);
				UserMgr.Singleton._NewStageCode = nextStageCode;
			}
			else
			{
				MyUtil.ShowAlertWithLocalizeKey("NoStage_01");
				UserMgr.Singleton._NewStageCode = "none";
			}
			// Clearing stage 10 of a theme below 1000 records an event code and shows the
			// New_InfinityPotal_01 alert with the theme's localized name.
			if (themeNum < 1000 && stageNum == 10)
			{
				MyUtil.AddEventCode("Clear_" + MainSceneMgr._StageData._StageCodeList[0]);
				string themeName = MyUtil.GetLocalizeTextWithKey("Theme_" + themeNum.ToString());
				MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "New_InfinityPotal_01", themeName);
			}
			this.GetStageClearReward();
		}
	}

	/// <summary>
	/// _Clear_Reward uses the "Code(count)" form; an empty value grants nothing, and int.Parse
	/// throws on a count that is not a plain integer.
	/// </summary>
	private void GetStageClearReward()
	{
		string stageCode = MainSceneMgr._StageData._StageCodeList[0];
		string clearReward = G2U._Stage_DB.GetRow(stageCode)._Clear_Reward;
		if (clearReward.Equals(string.Empty))
		{
			return;
		}
		clearReward = clearReward.Replace(")", string.Empty);
		string itemCode = clearReward.Split(new char[]
		{
			'('
		})[0];
		int count = int.Parse(clearReward.Split(new char[]
		{
			'('
		})[1]);
		GameObject rewardObj = SimpleScript.MakeObjectWithParent("UI/MainScene/StageClearRewardUI", MyUtil.GetMainUI());
		rewardObj.GetComponent<StageClearRewardUI>().SetItemCodeWithCount(itemCode, count);
	}

	private void OpenHardStageCode()
	{
		string stageCode = "Stage_1001_1_1";
		bool isOpen = SimpleScript.FindList<ObscuredString>(UserMgr.Singleton._OpenStageList, stageCode);
		if (!isOpen)
		{
			UserMgr.Singleton._OpenStageList.Insert(0, stageCode);
		}
	}

	/// <summary>
	/// Button handlers return early when more than one finger is touching.
	/// </summary>
	public void TouchLoopDungeonPlay()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		this.StartLoopDungeonPlay();
	}

	public void TouchLoopAdventurePlay()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		this.StartLoopAdventurePlay();
	}

	/// <summary>
	/// A counter of zero or below is reset to 9, otherwise it is decremented. Starting manually
	/// from -1 or 0 gives 9, and CheckLoopAdventurePlay restarts automatically while it is above 0,
	/// so nine automatic runs follow. Stage data is kept and its index reset, so the same stage
	/// replays.
	/// </summary>
	private void StartLoopAdventurePlay()
	{
		if (MainSceneMgr._LoopAdventure <= 0)
		{
			MainSceneMgr._LoopAdventure = 9;
		}
		else
		{
			MainSceneMgr._LoopAdventure--;
		}
		MyUtil.AutoEquipPotion((int)UserMgr.Singleton._CurrentCharIndex);
		MainSceneMgr._PlayTime = 0L;
		MainSceneMgr._GetCoin = 0;
		MainSceneMgr._GetItemList.Clear();
		MainSceneMgr._StageData._CurrentIndex = 0;
		UserMgr.Singleton.FullChargeHp();
		SimpleScript.LoadScene("NextMap");
	}

	/// <summary>
	/// A loop index of -1 means no dungeon loop. The bar fills from 0 to 1 over five seconds while
	/// the label counts down; the label is set to "0.0" at the end because the last frame's delta
	/// can push the timer below zero.
	/// </summary>
	private IEnumerator CheckLoopDungeonPlay()
	{
		if (MainSceneMgr._LoopDungeonIndex == -1)
		{
			yield break;
		}
		this._DungeonRewardUI.transform.FindChild("LoopPlay").gameObject.SetActive(false);
		GameObject _WaitLoopPlayObj = this._DungeonRewardUI.transform.FindChild("WaitLoopPlay").gameObject;
		_WaitLoopPlayObj.SetActive(true);
		UIProgressBar _ProgressBar = _WaitLoopPlayObj.transform.FindChild("Progress").GetComponent<UIProgressBar>();
		UILabel _TimeLabel = _WaitLoopPlayObj.transform.FindChild("Time").GetComponent<UILabel>();
		float _MaxTime = 5f;
		float _Time = _MaxTime;
		while (true)
		{
			if (_Time <= 0f)
			{
				break;
			}
			_ProgressBar.value = (_MaxTime - _Time) / _MaxTime;
			yield return null;
			_Time -= Time.deltaTime;
			_TimeLabel.text = _Time.ToString("0.0");
		}
		_TimeLabel.text = "0.0";
        this.StartLoopDungeonPlay();
	}

    /// <summary>
    /// Targets the floor entry after the one just cleared. If that entry's _Floor flag is false,
    /// looping stops with the No_Dungeon_02 alert; if the inventory holds fewer of the counted item
    /// than _CostDungeonKey, looping stops with NoKey_01. Otherwise the cost is removed, per-run
    /// state is reset, new stage data is built, every character gets potions and full HP, and the
    /// game saves before loading.
    /// </summary>
    private void StartLoopDungeonPlay()
    {
        int floorIndex = MainSceneMgr._StageData._Floor / MyUtil.GetConfigDB()._BossDungeonFloor - 1;
        floorIndex++;
        if (!UserMgr.Singleton._ClearDungeonFloorIndex[floorIndex]._Floor)
        {
            MainSceneMgr._LoopDungeonIndex = -1;
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Dungeon_02");
        }
        else
        {
            MainSceneMgr._LoopDungeonIndex = floorIndex;
            int itemCountFromInventory = MyUtil.GetItemCountFromInventory("Item_000500");
            if (itemCountFromInventory < MyUtil.GetConfigDB()._CostDungeonKey)
            {
                MainSceneMgr._LoopDungeonIndex = -1;
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoKey_01");
            }
            else
            {
                UserMgr.Singleton.RemoveItem("Item_000500", MyUtil.GetConfigDB()._CostDungeonKey);
                MainSceneMgr._PlayTime = 0L;
                MainSceneMgr._GetCoin = 0;
                MainSceneMgr._GetItemList.Clear();
                MainSceneMgr._StageData.Clear();
                MainSceneMgr._StageData = MyUtil.GetNewDungeonStageData(floorIndex);
                for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
                {
                    MyUtil.AutoEquipPotion(i);
                }
                UserMgr.Singleton.FullChargeHp();
                UserMgr.Singleton.SaveUserData();
                SimpleScript.LoadScene("NextMap");
            }
        }
    }

	/// <summary>
	/// -1 means no adventure loop; a counter of 0 ends the loop by bringing back the manual button.
	/// Otherwise the remaining count is shown and a five-second countdown leads into
	/// StartLoopAdventurePlay.
	/// </summary>
	private IEnumerator CheckLoopAdventurePlay()
	{
		if (MainSceneMgr._LoopAdventure == -1)
		{
			yield break;
		}
		this._AdventureRewardUI.transform.FindChild("LoopPlay").gameObject.SetActive(false);
		GameObject _WaitLoopAdventure = this._AdventureRewardUI.transform.FindChild("WaitLoopPlay").gameObject;
		_WaitLoopAdventure.SetActive(true);
		float _MaxTime = 5f;
		float _Time = _MaxTime;
		UIProgressBar _ProgressBar = _WaitLoopAdventure.transform.FindChild("Progress").GetComponent<UIProgressBar>();
		UILabel _TimeLabel = _WaitLoopAdventure.transform.FindChild("Time").GetComponent<UILabel>();
		UILabel _LateCountLabel = _WaitLoopAdventure.transform.FindChild("Late").GetComponent<UILabel>();
		if (MainSceneMgr._LoopAdventure == 0)
		{
			this._AdventureRewardUI.transform.FindChild("LoopPlay").gameObject.SetActive(true);
			_WaitLoopAdventure.SetActive(false);
			yield break;
		}
		_LateCountLabel.text = MyUtil.GetLocalizeTextWithKey("Late_Text_01", MainSceneMgr._LoopAdventure.ToString());
		while (true)
		{
			if (_Time <= 0f)
			{
				break;
			}
			_ProgressBar.value = (_MaxTime - _Time) / _MaxTime;
			yield return null;
			_Time -= Time.deltaTime;
			_TimeLabel.text = _Time.ToString("0.0");
		}
		_TimeLabel.text = "0.0";
		this.StartLoopAdventurePlay();
	}

	/// <summary>
	/// Resets the main scene data before going back to the lobby.
	/// </summary>
	public void GotoLobby()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		MyUtil.ResetMainSceneData();
		SimpleScript.LoadScene("LobbyScene");
	}

	/// <summary>
	/// Clears the stage data before loading the dungeon lobby.
	/// </summary>
	public void GoToDungenLobbyScene()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		MainSceneMgr._StageData.Clear();
		SimpleScript.LoadScene("DungeonLobbyScene");
	}
}
