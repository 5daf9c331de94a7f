/*
 * Holds one player's saved state in public fields only, with no methods: identity strings, the
 * character list, coin and cash as long, messages, inventory, equipped potion codes, crafting and
 * delivery records, unlocked stages, dungeon and infinity-mode clears, collection books,
 * achievements, event codes, quest and league data, and ad, purchase and play-time values.
 * Per-entry records use the nested Decryption types of the other data classes.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;


public class SaveUserData
{
	public CountryCode _CountryCode;

	/// <summary>
	/// Start time, like _PlayTime below, is kept as a string, so any time arithmetic has to parse
	/// it first.
	/// </summary>
	public string 						_StartTime;
	public string						_Nick;
	public string						_UniqueId;

	public List<CharData.Decryption> 	_CharList; 
			// 원활한 암호화
		// ObscuredString : TempCharData.CharName;
		// ObscuredInt : TempCharData._EXP, TempCharData._Tier, TempCharData._Star, TempCharData._Class;
		// List<ObscuredString> Prestige, Skin
		// List<ObscuredInt> PresetSkill:DefaultSkill(5), Equip:Wing(3),Weapon(1),Armor(1),Ring(2),Jewelry(1),Pet(1)
		// List<ObscuredInt> 	PresetTrigger 		(5)
		// List<ObscuredInt> 	PresetSkillPassive 	(5)
		// List<ObscuredInt> 	PresetTriggerPassive (5)
	
	public int 							_CurrentCharIndex;
	public int 							_CurrentInventorySlotCount;
	/// <summary>
	/// Coin and cash are long, so balances can pass the int range.
	/// </summary>
	public long 						_Coin;
	public long 						_Cash;
	public List<MessageData.Decryption> _MessageList;

	public List<InventoryData.Decryption> _Inventory; 
		// 원활한 암호화
		// List<InventoryData.Decryption>

	public List<string>	_EquipPostionList;
	public List<string> _EquipSkillPotionList;

	public MyDeliveryData.Decryption 	_MyDeliveryData;
	public MyBlackSmith.Decryption		_MyBlackSmith;
	public MakeItemData.Decryption		_MakeItemData;
	public List<string>					_OpenStageList;								// 해금한 맵 정보

	public string 									_NewStageCode;
	public List<MyDungeonData.Decryption>			_ClearDungeonFloorIndex;			// 층별 던전 정보
		// 원활한 암호화
		// List<MyDungeonData.Decryption>
	public List<int>							    _ClearInfinityStageIndex;			// 무한모드
	public List<string>							_EquipmentBookList;
	public List<string>							_MonsterBookList;
	public List<MyAchievementData.Decryption>		_AchievementList;

	public List<string>							_EventCodeList;

	public MyQuestData.Decryption					_MyQuestData;
	public MyLeagueData.Decryption					_MyLeagueData;

	/// <summary>
	/// The ad reward flag and its time are separate fields, and nothing here ties them together.
	/// </summary>
	public bool										_GetUnityAdsReward;
	public int										_UnityAdsTime;
	public bool										_CloudSave;
	public int 										_BuyPackageCount;

	public int 										_GachaPoint;

	public string									_PlayTime;

	public bool										_hasFreePet;
	public float 									_PurchaseValue;
}
