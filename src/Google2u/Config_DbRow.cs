/*
 * Holds one row of game configuration values that arrive as text, one string per column. The
 * constructor turns each string into a typed public field: a comma-separated list of strings, ints
 * or floats, a single int or float, or a single trimmed string. Parse failures are logged through
 * Unity's Debug.LogError and never thrown. The read side turns every field back into text in a
 * fixed column order, either by zero-based index (GetStringDataByIndex and the indexer) or by the
 * field's exact name (GetStringData). ToString dumps all 41 columns in that same order for
 * logging.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace Google2u
{
	/// <summary>
	/// Marked Serializable so Unity's serializer can store and show the public fields, including
	/// the List fields, in assets and the inspector. There is no other state besides these fields.
	/// The declaration order of the fields below is the column order used by the constructor
	/// parameters after the first, by GetStringDataByIndex and by ToString.
	/// </summary>
	[System.Serializable]
	public class Config_DbRow :IGoogle2uRow
	{
		/// <summary>
		/// Index 0 of GetStringDataByIndex. List fields hold one entry per non-empty
		/// comma-separated piece of the source text, in source order. For example, "a,b,,c" gives
		/// three entries.
		/// </summary>
		public List<string> _Min_Damage;
		public List<string> _Equipment_Lv_Color;
		/// <summary>
		/// Single int fields keep their default of 0 when the source text cannot be parsed, because
		/// the failure branch only logs and never assigns.
		/// </summary>
		public int _Free_Pet_MaxValue;
		public int _MaxUseCatalystCount;
		public int _MaxGachaPoint;
		public int _No_Admob_Cost;
		public int _Max_BP_Count;
		/// <summary>
		/// Int list fields get a 0 in place of any piece that fails to parse, so entry positions
		/// still line up with the source pieces.
		/// </summary>
		public List<int> _Reset_League_FreeEnter_Cost;
		public int _League_FreeEnter;
		public List<int> _UnityAdsTime;
		/// <summary>
		/// Float list fields use float.NaN as the placeholder for an unparsable piece rather than
		/// 0. A bad entry stays distinguishable from a real zero, but any arithmetic or comparison
		/// with it yields NaN or false.
		/// </summary>
		public List<float> _Pvp_Balance;
		public int _Hell_Mode_BPReward;
		public int _LeagueFreeEnter_Reset_Time;
		public int _Delivery_Reset_Time;
		public int _Theme_Count;
		public List<int> _Revalue_Cost;
		public List<float> _Enchant_Coin_EquipmentLv_Cost;
		public List<int> _Enchant_Coin_Cost;
		public List<float> _Enchant_Success_Probability;
		public List<int> _Enchant_Lv_Grade;
		public List<float> _Enchant_Value;
		public List<int> _Destroy_Get_Piece;
		/// <summary>
		/// Kept as a single trimmed string. Commas inside it are not split and are stored as
		/// written.
		/// </summary>
		public string _GachaEquipment_Range;
		public int _DoubleDamageProbability;
		public int _MaxMakeItemCount;
		public int _MaxInventoryCount;
		public int _MaxItemLevel;
		public int _MaxEquipHpPotionCount;
		public int _MaxAdditivePassiveCount;
		public int _MaxBuffCount;
		public int _MaxItemMergeCount;
		/// <summary>
		/// The only single float field. Like the int scalars, it stays at 0 on a parse failure, not
		/// NaN as the float lists do.
		/// </summary>
		public float _NoBuff_EquipmentValue;
		public List<int> _Reset_Delivery_Value;
		public string _Delivery_Done_Reward;
		public int _MaxDeliveryCount;
		public int _Dungeon_Speical_Floor;
		public int _BossDungeonFloor;
		public int _CostDungeonKey;
		public int _BlackSmith_Make_Cost;
		public int _DailyQuestCount;
		public List<int> _StageBuffValue;
		
		/// <summary>
		/// The parameters after the first map one-to-one, in order, onto the 41 fields. Every list
		/// and string parameter must be non-null, because Split and Trim are called on it directly
		/// and null would throw NullReferenceException. A null scalar parameter only makes TryParse
		/// return false, which logs an error and leaves the field at 0.
		/// </summary>
		public Config_DbRow(string __ID, string __Min_Damage, string __Equipment_Lv_Color, string __Free_Pet_MaxValue, string __MaxUseCatalystCount, string __MaxGachaPoint, string __No_Admob_Cost, string __Max_BP_Count, string __Reset_League_FreeEnter_Cost, string __League_FreeEnter, string __UnityAdsTime, string __Pvp_Balance, string __Hell_Mode_BPReward, string __LeagueFreeEnter_Reset_Time, string __Delivery_Reset_Time, string __Theme_Count, string __Revalue_Cost, string __Enchant_Coin_EquipmentLv_Cost, string __Enchant_Coin_Cost, string __Enchant_Success_Probability, string __Enchant_Lv_Grade, string __Enchant_Value, string __Destroy_Get_Piece, string __GachaEquipment_Range, string __DoubleDamageProbability, string __MaxMakeItemCount, string __MaxInventoryCount, string __MaxItemLevel, string __MaxEquipHpPotionCount, string __MaxAdditivePassiveCount, string __MaxBuffCount, string __MaxItemMergeCount, string __NoBuff_EquipmentValue, string __Reset_Delivery_Value, string __Delivery_Done_Reward, string __MaxDeliveryCount, string __Dungeon_Speical_Floor, string __BossDungeonFloor, string __CostDungeonKey, string __BlackSmith_Make_Cost, string __DailyQuestCount, string __StageBuffValue){	
			// All list fields are created before any parsing starts. A list whose source text is
			// empty or only commas therefore ends up empty rather than null, and the read methods
			// can join it safely.
			_Min_Damage = new List<string>();
			_Equipment_Lv_Color = new List<string>();
			_Reset_League_FreeEnter_Cost = new List<int>();
			_UnityAdsTime = new List<int>();
			_Pvp_Balance = new List<float>();
			_Revalue_Cost = new List<int>();
			_Enchant_Coin_EquipmentLv_Cost = new List<float>();
			_Enchant_Coin_Cost = new List<int>();
			_Enchant_Success_Probability = new List<float>();
			_Enchant_Lv_Grade = new List<int>();
			_Enchant_Value = new List<float>();
			_Destroy_Get_Piece = new List<int>();
			_Reset_Delivery_Value = new List<int>();
			_StageBuffValue = new List<int>();
			// RemoveEmptyEntries drops pieces of zero length, such as those from ",," or a
			// trailing comma. Pieces made only of spaces are not zero length and are kept. An
			// empty source string gives an empty list.
			string[] minDamageStrSplit = __Min_Damage.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < minDamageStrSplit.Length; i++)
			{
				// String entries are trimmed one by one. For example, " a , b ,," splits into " a
				// " and " b " and stores "a" and "b". A piece of only spaces becomes an empty
				// string entry.
				_Min_Damage.Add(minDamageStrSplit[i].Trim());
			}
			// Same splitting and trimming rules as the list above. There is no parse step, so
			// string lists never log errors.
			string[] equipmentLvColorStrSplit = __Equipment_Lv_Color.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < equipmentLvColorStrSplit.Length; i++)
			{
				_Equipment_Lv_Color.Add(equipmentLvColorStrSplit[i].Trim());
			}
			// The scalar pattern used for every single int: parse with NumberStyles.Any under the
			// invariant culture. That style allows surrounding whitespace, a leading or trailing
			// sign, and "," thousands separators, so "1,000" parses as 1000. Each temporary exists
			// only to receive the out value.
			int freePetMaxValueParser;
			if(int.TryParse(__Free_Pet_MaxValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out freePetMaxValueParser))
			{
				_Free_Pet_MaxValue = freePetMaxValueParser;
			}
			else
			{
				// On failure the field keeps its default 0 and construction carries on with the
				// next column, so one bad cell never stops the row from being built.
				Debug.LogError("Failed To Convert _Free_Pet_MaxValue string: " + __Free_Pet_MaxValue + " to int");
			}
			// Same scalar pattern. Text too large for an int, such as "2147483648", makes TryParse
			// return false and follows the logging path, so the field stays 0.
			int maxUseCatalystCountParser;
			if(int.TryParse(__MaxUseCatalystCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxUseCatalystCountParser))
			{
				_MaxUseCatalystCount = maxUseCatalystCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxUseCatalystCount string: " + __MaxUseCatalystCount + " to int");
			}
			// Same scalar pattern; an empty string also fails here and leaves the field at 0.
			int maxGachaPointParser;
			if(int.TryParse(__MaxGachaPoint, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxGachaPointParser))
			{
				_MaxGachaPoint = maxGachaPointParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxGachaPoint string: " + __MaxGachaPoint + " to int");
			}
			int noAdmobCostParser;
			if(int.TryParse(__No_Admob_Cost, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out noAdmobCostParser))
			{
				_No_Admob_Cost = noAdmobCostParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _No_Admob_Cost string: " + __No_Admob_Cost + " to int");
			}
			// Same scalar pattern as the ones above.
			int maxBPCountParser;
			if(int.TryParse(__Max_BP_Count, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxBPCountParser))
			{
				_Max_BP_Count = maxBPCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _Max_BP_Count string: " + __Max_BP_Count + " to int");
			}
			// The int list pattern: split on commas, then parse each piece on its own. For
			// example, "10, 20,x" gives "10", " 20" and "x", which store 10, 20 and 0, with one
			// error logged for "x".
			int resetLeagueFreeEnterCostParser;
			string[] resetLeagueFreeEnterCostStrSplit = __Reset_League_FreeEnter_Cost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < resetLeagueFreeEnterCostStrSplit.Length; i++)
			{
				// Pieces are not trimmed before parsing. NumberStyles.Any already allows the
				// leading and trailing whitespace. A piece of only spaces still fails and gets the
				// 0 placeholder.
				if(int.TryParse(resetLeagueFreeEnterCostStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out resetLeagueFreeEnterCostParser))
				{
					_Reset_League_FreeEnter_Cost.Add(resetLeagueFreeEnterCostParser);
				}
				else
				{
					// A 0 is added before logging, so the list length always equals the number of
					// non-empty pieces. Code that reads by position still lines up with the sheet.
					_Reset_League_FreeEnter_Cost.Add(0);
					Debug.LogError("Failed To Convert _Reset_League_FreeEnter_Cost string: " + resetLeagueFreeEnterCostStrSplit[i] + " to int");
				}
			}
			int leagueFreeEnterParser;
			if(int.TryParse(__League_FreeEnter, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out leagueFreeEnterParser))
			{
				_League_FreeEnter = leagueFreeEnterParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _League_FreeEnter string: " + __League_FreeEnter + " to int");
			}
			// Same int list pattern: unparsable pieces become 0 and are logged.
			int unityAdsTimeParser;
			string[] unityAdsTimeStrSplit = __UnityAdsTime.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < unityAdsTimeStrSplit.Length; i++)
			{
				if(int.TryParse(unityAdsTimeStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out unityAdsTimeParser))
				{
					_UnityAdsTime.Add(unityAdsTimeParser);
				}
				else
				{
					_UnityAdsTime.Add(0);
					Debug.LogError("Failed To Convert _UnityAdsTime string: " + unityAdsTimeStrSplit[i] + " to int");
				}
			}
			// The float list pattern. Because the text is split on commas first, a decimal comma
			// such as "0,5" becomes two pieces, "0" and "5". Decimal values must use a point.
			float pvpBalanceParser;
			string[] pvpBalanceStrSplit = __Pvp_Balance.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < pvpBalanceStrSplit.Length; i++)
			{
				// Parsing uses the invariant culture, so "0.5" reads as one half no matter what
				// the device's locale is.
				if(float.TryParse(pvpBalanceStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out pvpBalanceParser))
				{
					_Pvp_Balance.Add(pvpBalanceParser);
				}
				else
				{
					// The NaN placeholder keeps positions aligned, just as 0 does in the int
					// lists.
					_Pvp_Balance.Add(float.NaN);
					Debug.LogError("Failed To Convert _Pvp_Balance string: " + pvpBalanceStrSplit[i] + " to float");
				}
			}
			// Same scalar int pattern as above.
			int hellModeBPRewardParser;
			if(int.TryParse(__Hell_Mode_BPReward, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out hellModeBPRewardParser))
			{
				_Hell_Mode_BPReward = hellModeBPRewardParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _Hell_Mode_BPReward string: " + __Hell_Mode_BPReward + " to int");
			}
			int leagueFreeEnterResetTimeParser;
			if(int.TryParse(__LeagueFreeEnter_Reset_Time, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out leagueFreeEnterResetTimeParser))
			{
				_LeagueFreeEnter_Reset_Time = leagueFreeEnterResetTimeParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _LeagueFreeEnter_Reset_Time string: " + __LeagueFreeEnter_Reset_Time + " to int");
			}
			int deliveryResetTimeParser;
			if(int.TryParse(__Delivery_Reset_Time, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out deliveryResetTimeParser))
			{
				_Delivery_Reset_Time = deliveryResetTimeParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _Delivery_Reset_Time string: " + __Delivery_Reset_Time + " to int");
			}
			int themeCountParser;
			if(int.TryParse(__Theme_Count, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out themeCountParser))
			{
				_Theme_Count = themeCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _Theme_Count string: " + __Theme_Count + " to int");
			}
			// Same int list pattern: bad pieces become 0.
			int revalueCostParser;
			string[] revalueCostStrSplit = __Revalue_Cost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < revalueCostStrSplit.Length; i++)
			{
				if(int.TryParse(revalueCostStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out revalueCostParser))
				{
					_Revalue_Cost.Add(revalueCostParser);
				}
				else
				{
					_Revalue_Cost.Add(0);
					Debug.LogError("Failed To Convert _Revalue_Cost string: " + revalueCostStrSplit[i] + " to int");
				}
			}
			// Same float list pattern: bad pieces become NaN.
			float enchantCoinEquipmentLvCostParser;
			string[] enchantCoinEquipmentLvCostStrSplit = __Enchant_Coin_EquipmentLv_Cost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < enchantCoinEquipmentLvCostStrSplit.Length; i++)
			{
				if(float.TryParse(enchantCoinEquipmentLvCostStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out enchantCoinEquipmentLvCostParser))
				{
					_Enchant_Coin_EquipmentLv_Cost.Add(enchantCoinEquipmentLvCostParser);
				}
				else
				{
					_Enchant_Coin_EquipmentLv_Cost.Add(float.NaN);
					Debug.LogError("Failed To Convert _Enchant_Coin_EquipmentLv_Cost string: " + enchantCoinEquipmentLvCostStrSplit[i] + " to float");
				}
			}
			// Same int list pattern.
			int enchantCoinCostParser;
			string[] enchantCoinCostStrSplit = __Enchant_Coin_Cost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < enchantCoinCostStrSplit.Length; i++)
			{
				if(int.TryParse(enchantCoinCostStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out enchantCoinCostParser))
				{
					_Enchant_Coin_Cost.Add(enchantCoinCostParser);
				}
				else
				{
					_Enchant_Coin_Cost.Add(0);
					Debug.LogError("Failed To Convert _Enchant_Coin_Cost string: " + enchantCoinCostStrSplit[i] + " to int");
				}
			}
			// Same float list pattern. The parser does not check any range, so any finite float is
			// stored as written.
			float enchantSuccessProbabilityParser;
			string[] enchantSuccessProbabilityStrSplit = __Enchant_Success_Probability.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < enchantSuccessProbabilityStrSplit.Length; i++)
			{
				if(float.TryParse(enchantSuccessProbabilityStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out enchantSuccessProbabilityParser))
				{
					_Enchant_Success_Probability.Add(enchantSuccessProbabilityParser);
				}
				else
				{
					_Enchant_Success_Probability.Add(float.NaN);
					Debug.LogError("Failed To Convert _Enchant_Success_Probability string: " + enchantSuccessProbabilityStrSplit[i] + " to float");
				}
			}
			// Same int list pattern.
			int enchantLvGradeParser;
			string[] enchantLvGradeStrSplit = __Enchant_Lv_Grade.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < enchantLvGradeStrSplit.Length; i++)
			{
				if(int.TryParse(enchantLvGradeStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out enchantLvGradeParser))
				{
					_Enchant_Lv_Grade.Add(enchantLvGradeParser);
				}
				else
				{
					_Enchant_Lv_Grade.Add(0);
					Debug.LogError("Failed To Convert _Enchant_Lv_Grade string: " + enchantLvGradeStrSplit[i] + " to int");
				}
			}
			// Same float list pattern.
			float enchantValueParser;
			string[] enchantValueStrSplit = __Enchant_Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < enchantValueStrSplit.Length; i++)
			{
				if(float.TryParse(enchantValueStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out enchantValueParser))
				{
					_Enchant_Value.Add(enchantValueParser);
				}
				else
				{
					_Enchant_Value.Add(float.NaN);
					Debug.LogError("Failed To Convert _Enchant_Value string: " + enchantValueStrSplit[i] + " to float");
				}
			}
			// Same int list pattern.
			int destroyGetPieceParser;
			string[] destroyGetPieceStrSplit = __Destroy_Get_Piece.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < destroyGetPieceStrSplit.Length; i++)
			{
				if(int.TryParse(destroyGetPieceStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out destroyGetPieceParser))
				{
					_Destroy_Get_Piece.Add(destroyGetPieceParser);
				}
				else
				{
					_Destroy_Get_Piece.Add(0);
					Debug.LogError("Failed To Convert _Destroy_Get_Piece string: " + destroyGetPieceStrSplit[i] + " to int");
				}
			}
			// Only the surrounding whitespace is removed. The text is otherwise stored exactly as
			// given, and it is not parsed or validated.
			_GachaEquipment_Range = __GachaEquipment_Range.Trim();
			// Same scalar int pattern; the following scalars run in field order.
			int doubleDamageProbabilityParser;
			if(int.TryParse(__DoubleDamageProbability, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out doubleDamageProbabilityParser))
			{
				_DoubleDamageProbability = doubleDamageProbabilityParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _DoubleDamageProbability string: " + __DoubleDamageProbability + " to int");
			}
			int maxMakeItemCountParser;
			if(int.TryParse(__MaxMakeItemCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxMakeItemCountParser))
			{
				_MaxMakeItemCount = maxMakeItemCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxMakeItemCount string: " + __MaxMakeItemCount + " to int");
			}
			int maxInventoryCountParser;
			if(int.TryParse(__MaxInventoryCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxInventoryCountParser))
			{
				_MaxInventoryCount = maxInventoryCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxInventoryCount string: " + __MaxInventoryCount + " to int");
			}
			int maxItemLevelParser;
			if(int.TryParse(__MaxItemLevel, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxItemLevelParser))
			{
				_MaxItemLevel = maxItemLevelParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxItemLevel string: " + __MaxItemLevel + " to int");
			}
			int maxEquipHpPotionCountParser;
			if(int.TryParse(__MaxEquipHpPotionCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxEquipHpPotionCountParser))
			{
				_MaxEquipHpPotionCount = maxEquipHpPotionCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxEquipHpPotionCount string: " + __MaxEquipHpPotionCount + " to int");
			}
			int maxAdditivePassiveCountParser;
			if(int.TryParse(__MaxAdditivePassiveCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxAdditivePassiveCountParser))
			{
				_MaxAdditivePassiveCount = maxAdditivePassiveCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxAdditivePassiveCount string: " + __MaxAdditivePassiveCount + " to int");
			}
			int maxBuffCountParser;
			if(int.TryParse(__MaxBuffCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxBuffCountParser))
			{
				_MaxBuffCount = maxBuffCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxBuffCount string: " + __MaxBuffCount + " to int");
			}
			int maxItemMergeCountParser;
			if(int.TryParse(__MaxItemMergeCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxItemMergeCountParser))
			{
				_MaxItemMergeCount = maxItemMergeCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxItemMergeCount string: " + __MaxItemMergeCount + " to int");
			}
			// Parsed with float.TryParse under the invariant culture, so "1.5" is read the same
			// way on every locale. Failure leaves 0f, not NaN.
			float noBuffEquipmentValueParser;
			if(float.TryParse(__NoBuff_EquipmentValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out noBuffEquipmentValueParser))
			{
				_NoBuff_EquipmentValue = noBuffEquipmentValueParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _NoBuff_EquipmentValue string: " + __NoBuff_EquipmentValue + " to float");
			}
			// Same int list pattern.
			int resetDeliveryValueParser;
			string[] resetDeliveryValueStrSplit = __Reset_Delivery_Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < resetDeliveryValueStrSplit.Length; i++)
			{
				if(int.TryParse(resetDeliveryValueStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out resetDeliveryValueParser))
				{
					_Reset_Delivery_Value.Add(resetDeliveryValueParser);
				}
				else
				{
					_Reset_Delivery_Value.Add(0);
					Debug.LogError("Failed To Convert _Reset_Delivery_Value string: " + resetDeliveryValueStrSplit[i] + " to int");
				}
			}
			// Trimmed and stored whole, like the other single string field. A null argument throws
			// here.
			_Delivery_Done_Reward = __Delivery_Done_Reward.Trim();
			// The remaining scalars follow the same int pattern, in field order.
			int maxDeliveryCountParser;
			if(int.TryParse(__MaxDeliveryCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out maxDeliveryCountParser))
			{
				_MaxDeliveryCount = maxDeliveryCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _MaxDeliveryCount string: " + __MaxDeliveryCount + " to int");
			}
			int dungeonSpeicalFloorParser;
			if(int.TryParse(__Dungeon_Speical_Floor, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dungeonSpeicalFloorParser))
			{
				_Dungeon_Speical_Floor = dungeonSpeicalFloorParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _Dungeon_Speical_Floor string: " + __Dungeon_Speical_Floor + " to int");
			}
			int bossDungeonFloorParser;
			if(int.TryParse(__BossDungeonFloor, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out bossDungeonFloorParser))
			{
				_BossDungeonFloor = bossDungeonFloorParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _BossDungeonFloor string: " + __BossDungeonFloor + " to int");
			}
			int costDungeonKeyParser;
			if(int.TryParse(__CostDungeonKey, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out costDungeonKeyParser))
			{
				_CostDungeonKey = costDungeonKeyParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _CostDungeonKey string: " + __CostDungeonKey + " to int");
			}
			int blackSmithMakeCostParser;
			if(int.TryParse(__BlackSmith_Make_Cost, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out blackSmithMakeCostParser))
			{
				_BlackSmith_Make_Cost = blackSmithMakeCostParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _BlackSmith_Make_Cost string: " + __BlackSmith_Make_Cost + " to int");
			}
			int dailyQuestCountParser;
			if(int.TryParse(__DailyQuestCount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dailyQuestCountParser))
			{
				_DailyQuestCount = dailyQuestCountParser;
			}
			else
			{
				Debug.LogError("Failed To Convert _DailyQuestCount string: " + __DailyQuestCount + " to int");
			}
			// The last column. It uses the same int list pattern, so a row ending in a trailing
			// comma still parses cleanly.
			int stageBuffValueParser;
			string[] stageBuffValueStrSplit = __StageBuffValue.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < stageBuffValueStrSplit.Length; i++)
			{
				if(int.TryParse(stageBuffValueStrSplit[i], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out stageBuffValueParser))
				{
					_StageBuffValue.Add(stageBuffValueParser);
				}
				else
				{
					_StageBuffValue.Add(0);
					Debug.LogError("Failed To Convert _StageBuffValue string: " + stageBuffValueStrSplit[i] + " to int");
				}
			}
		}

		/// <summary>
		/// Always 41: the number of columns, which matches cases 0 through 40 in
		/// GetStringDataByIndex. It does not count the first constructor parameter.
		/// </summary>
		public int Length
		{
			get
			{	
				return 41;
			}
        }
        
		/// <summary>
		/// Read-only. It simply forwards to GetStringDataByIndex, so it has the same index mapping
		/// and returns an empty string for an out-of-range index.
		/// </summary>
		public string this[int i]
		{
			get
			{	
                return GetStringDataByIndex(i);
			}
		}
        
        /// <summary>
        /// Maps a zero-based column index, in field declaration order, to the field's text. Any
        /// index outside 0 to 40, including negative ones, matches no case and returns an empty
        /// string instead of throwing.
        /// </summary>
        public string GetStringDataByIndex(int index)
        {
            string ret = string.Empty;
            switch (index)
            {
                case 0:
                    // Lists are joined with "," and no spaces. String entries were split on commas
                    // and trimmed, so splitting this output again gives back the same entries.
                    ret = string.Join(",", _Min_Damage.ToArray());
                    break;
                case 1:
                    ret = string.Join(",", _Equipment_Lv_Color.ToArray());
                    break;
                case 2:
                    // Scalar ints are formatted with the default ToString, which uses the current
                    // culture. A field left at 0 after a failed parse prints as "0".
                    ret = _Free_Pet_MaxValue.ToString();
                    break;
                case 3:
                    ret = _MaxUseCatalystCount.ToString();
                    break;
                case 4:
                    ret = _MaxGachaPoint.ToString();
                    break;
                case 5:
                    ret = _No_Admob_Cost.ToString();
                    break;
                case 6:
                    ret = _Max_BP_Count.ToString();
                    break;
                case 7:
                    ret = string.Join(",", _Reset_League_FreeEnter_Cost.ToArray());
                    break;
                case 8:
                    ret = _League_FreeEnter.ToString();
                    break;
                case 9:
                    ret = string.Join(",", _UnityAdsTime.ToArray());
                    break;
                case 10:
                    // Float entries are formatted with the current culture, not the invariant
                    // culture used when parsing. Under a locale with a decimal comma, an entry
                    // such as 0.5 prints with a comma, which then reads as a separator in the
                    // joined text. NaN placeholders appear as the culture's NaN symbol.
                    ret = string.Join(",", _Pvp_Balance.ToArray());
                    break;
                case 11:
                    ret = _Hell_Mode_BPReward.ToString();
                    break;
                case 12:
                    ret = _LeagueFreeEnter_Reset_Time.ToString();
                    break;
                case 13:
                    ret = _Delivery_Reset_Time.ToString();
                    break;
                case 14:
                    ret = _Theme_Count.ToString();
                    break;
                case 15:
                    ret = string.Join(",", _Revalue_Cost.ToArray());
                    break;
                case 16:
                    ret = string.Join(",", _Enchant_Coin_EquipmentLv_Cost.ToArray());
                    break;
                case 17:
                    ret = string.Join(",", _Enchant_Coin_Cost.ToArray());
                    break;
                case 18:
                    ret = string.Join(",", _Enchant_Success_Probability.ToArray());
                    break;
                case 19:
                    ret = string.Join(",", _Enchant_Lv_Grade.ToArray());
                    break;
                case 20:
                    ret = string.Join(",", _Enchant_Value.ToArray());
                    break;
                case 21:
                    ret = string.Join(",", _Destroy_Get_Piece.ToArray());
                    break;
                case 22:
                    // The field holds the string trimmed in the constructor, and ToString returns
                    // that same string.
                    ret = _GachaEquipment_Range.ToString();
                    break;
                case 23:
                    ret = _DoubleDamageProbability.ToString();
                    break;
                case 24:
                    ret = _MaxMakeItemCount.ToString();
                    break;
                case 25:
                    ret = _MaxInventoryCount.ToString();
                    break;
                case 26:
                    ret = _MaxItemLevel.ToString();
                    break;
                case 27:
                    ret = _MaxEquipHpPotionCount.ToString();
                    break;
                case 28:
                    ret = _MaxAdditivePassiveCount.ToString();
                    break;
                case 29:
                    ret = _MaxBuffCount.ToString();
                    break;
                case 30:
                    ret = _MaxItemMergeCount.ToString();
                    break;
                case 31:
                    // Also formatted with the current culture, like the float lists.
                    ret = _NoBuff_EquipmentValue.ToString();
                    break;
                case 32:
                    ret = string.Join(",", _Reset_Delivery_Value.ToArray());
                    break;
                case 33:
                    ret = _Delivery_Done_Reward.ToString();
                    break;
                case 34:
                    ret = _MaxDeliveryCount.ToString();
                    break;
                case 35:
                    ret = _Dungeon_Speical_Floor.ToString();
                    break;
                case 36:
                    ret = _BossDungeonFloor.ToString();
                    break;
                case 37:
                    ret = _CostDungeonKey.ToString();
                    break;
                case 38:
                    ret = _BlackSmith_Make_Cost.ToString();
                    break;
                case 39:
                    ret = _DailyQuestCount.ToString();
                    break;
                case 40:
                    // The last valid index, 40, which equals Length minus one.
                    ret = string.Join(",", _StageBuffValue.ToArray());
                    break;
            }
            // Still string.Empty when no case matched. Callers cannot tell an unknown index apart
            // from an empty list column.
            return ret;
        }
        
        /// <summary>
        /// The same mapping as GetStringDataByIndex, but keyed by the field's exact name, including
        /// the leading underscore. The switch compares strings by ordinal, so the match is
        /// case-sensitive: "_Min_Damage" matches and "Min_Damage" does not.
        /// </summary>
        public string GetStringData(string colID)
        {
            string ret = string.Empty;
            switch (colID)
            {
                // Each case formats the value exactly as the index-based method does, so both
                // lookups return identical text for the same column.
                case "_Min_Damage":
                    ret = string.Join(",", _Min_Damage.ToArray());
                    break;
                case "_Equipment_Lv_Color":
                    ret = string.Join(",", _Equipment_Lv_Color.ToArray());
                    break;
                case "_Free_Pet_MaxValue":
                    ret = _Free_Pet_MaxValue.ToString();
                    break;
                case "_MaxUseCatalystCount":
                    ret = _MaxUseCatalystCount.ToString();
                    break;
                case "_MaxGachaPoint":
                    ret = _MaxGachaPoint.ToString();
                    break;
                case "_No_Admob_Cost":
                    ret = _No_Admob_Cost.ToString();
                    break;
                case "_Max_BP_Count":
                    ret = _Max_BP_Count.ToString();
                    break;
                case "_Reset_League_FreeEnter_Cost":
                    ret = string.Join(",", _Reset_League_FreeEnter_Cost.ToArray());
                    break;
                case "_League_FreeEnter":
                    ret = _League_FreeEnter.ToString();
                    break;
                case "_UnityAdsTime":
                    ret = string.Join(",", _UnityAdsTime.ToArray());
                    break;
                case "_Pvp_Balance":
                    ret = string.Join(",", _Pvp_Balance.ToArray());
                    break;
                case "_Hell_Mode_BPReward":
                    ret = _Hell_Mode_BPReward.ToString();
                    break;
                case "_LeagueFreeEnter_Reset_Time":
                    ret = _LeagueFreeEnter_Reset_Time.ToString();
                    break;
                case "_Delivery_Reset_Time":
                    ret = _Delivery_Reset_Time.ToString();
                    break;
                case "_Theme_Count":
                    ret = _Theme_Count.ToString();
                    break;
                case "_Revalue_Cost":
                    ret = string.Join(",", _Revalue_Cost.ToArray());
                    break;
                case "_Enchant_Coin_EquipmentLv_Cost":
                    ret = string.Join(",", _Enchant_Coin_EquipmentLv_Cost.ToArray());
                    break;
                case "_Enchant_Coin_Cost":
                    ret = string.Join(",", _Enchant_Coin_Cost.ToArray());
                    break;
                case "_Enchant_Success_Probability":
                    ret = string.Join(",", _Enchant_Success_Probability.ToArray());
                    break;
                case "_Enchant_Lv_Grade":
                    ret = string.Join(",", _Enchant_Lv_Grade.ToArray());
                    break;
                case "_Enchant_Value":
                    ret = string.Join(",", _Enchant_Value.ToArray());
                    break;
                case "_Destroy_Get_Piece":
                    ret = string.Join(",", _Destroy_Get_Piece.ToArray());
                    break;
                case "_GachaEquipment_Range":
                    ret = _GachaEquipment_Range.ToString();
                    break;
                case "_DoubleDamageProbability":
                    ret = _DoubleDamageProbability.ToString();
                    break;
                case "_MaxMakeItemCount":
                    ret = _MaxMakeItemCount.ToString();
                    break;
                case "_MaxInventoryCount":
                    ret = _MaxInventoryCount.ToString();
                    break;
                case "_MaxItemLevel":
                    ret = _MaxItemLevel.ToString();
                    break;
                case "_MaxEquipHpPotionCount":
                    ret = _MaxEquipHpPotionCount.ToString();
                    break;
                case "_MaxAdditivePassiveCount":
                    ret = _MaxAdditivePassiveCount.ToString();
                    break;
                case "_MaxBuffCount":
                    ret = _MaxBuffCount.ToString();
                    break;
                case "_MaxItemMergeCount":
                    ret = _MaxItemMergeCount.ToString();
                    break;
                case "_NoBuff_EquipmentValue":
                    ret = _NoBuff_EquipmentValue.ToString();
                    break;
                case "_Reset_Delivery_Value":
                    ret = string.Join(",", _Reset_Delivery_Value.ToArray());
                    break;
                case "_Delivery_Done_Reward":
                    ret = _Delivery_Done_Reward.ToString();
                    break;
                case "_MaxDeliveryCount":
                    ret = _MaxDeliveryCount.ToString();
                    break;
                case "_Dungeon_Speical_Floor":
                    ret = _Dungeon_Speical_Floor.ToString();
                    break;
                case "_BossDungeonFloor":
                    ret = _BossDungeonFloor.ToString();
                    break;
                case "_CostDungeonKey":
                    ret = _CostDungeonKey.ToString();
                    break;
                case "_BlackSmith_Make_Cost":
                    ret = _BlackSmith_Make_Cost.ToString();
                    break;
                case "_DailyQuestCount":
                    ret = _DailyQuestCount.ToString();
                    break;
                case "_StageBuffValue":
                    ret = string.Join(",", _StageBuffValue.ToArray());
                    break;
            }
            // An unrecognised column name returns an empty string, which looks the same as an
            // empty list column.
            return ret;
        }
        
		/// <summary>
		/// Builds one line covering all 41 columns in declaration order. Each column is written as
		/// "{name : value} ", using the same formatting as GetStringDataByIndex.
		/// </summary>
		public override string ToString()
		{
			string ret = string.Empty;
			// For example, a _Min_Damage list holding "a" and "b" produces "{_Min_Damage : a,b} ".
			// An empty list produces "{_Min_Damage : } ".
			ret += "{_Min_Damage : " + string.Join(",", _Min_Damage.ToArray()) + "} ";
			ret += "{_Equipment_Lv_Color : " + string.Join(",", _Equipment_Lv_Color.ToArray()) + "} ";
			// Scalars show their current value. A column whose parse failed shows 0 here, so the
			// logged error is the only sign of the failure.
			ret += "{_Free_Pet_MaxValue : " + _Free_Pet_MaxValue.ToString() + "} ";
			ret += "{_MaxUseCatalystCount : " + _MaxUseCatalystCount.ToString() + "} ";
			ret += "{_MaxGachaPoint : " + _MaxGachaPoint.ToString() + "} ";
			ret += "{_No_Admob_Cost : " + _No_Admob_Cost.ToString() + "} ";
			ret += "{_Max_BP_Count : " + _Max_BP_Count.ToString() + "} ";
			ret += "{_Reset_League_FreeEnter_Cost : " + string.Join(",", _Reset_League_FreeEnter_Cost.ToArray()) + "} ";
			ret += "{_League_FreeEnter : " + _League_FreeEnter.ToString() + "} ";
			ret += "{_UnityAdsTime : " + string.Join(",", _UnityAdsTime.ToArray()) + "} ";
			// Float lists follow the same current-culture formatting and NaN display described for
			// GetStringDataByIndex.
			ret += "{_Pvp_Balance : " + string.Join(",", _Pvp_Balance.ToArray()) + "} ";
			ret += "{_Hell_Mode_BPReward : " + _Hell_Mode_BPReward.ToString() + "} ";
			ret += "{_LeagueFreeEnter_Reset_Time : " + _LeagueFreeEnter_Reset_Time.ToString() + "} ";
			ret += "{_Delivery_Reset_Time : " + _Delivery_Reset_Time.ToString() + "} ";
			ret += "{_Theme_Count : " + _Theme_Count.ToString() + "} ";
			ret += "{_Revalue_Cost : " + string.Join(",", _Revalue_Cost.ToArray()) + "} ";
			ret += "{_Enchant_Coin_EquipmentLv_Cost : " + string.Join(",", _Enchant_Coin_EquipmentLv_Cost.ToArray()) + "} ";
			ret += "{_Enchant_Coin_Cost : " + string.Join(",", _Enchant_Coin_Cost.ToArray()) + "} ";
			ret += "{_Enchant_Success_Probability : " + string.Join(",", _Enchant_Success_Probability.ToArray()) + "} ";
			ret += "{_Enchant_Lv_Grade : " + string.Join(",", _Enchant_Lv_Grade.ToArray()) + "} ";
			ret += "{_Enchant_Value : " + string.Join(",", _Enchant_Value.ToArray()) + "} ";
			ret += "{_Destroy_Get_Piece : " + string.Join(",", _Destroy_Get_Piece.ToArray()) + "} ";
			ret += "{_GachaEquipment_Range : " + _GachaEquipment_Range.ToString() + "} ";
			ret += "{_DoubleDamageProbability : " + _DoubleDamageProbability.ToString() + "} ";
			ret += "{_MaxMakeItemCount : " + _MaxMakeItemCount.ToString() + "} ";
			ret += "{_MaxInventoryCount : " + _MaxInventoryCount.ToString() + "} ";
			ret += "{_MaxItemLevel : " + _MaxItemLevel.ToString() + "} ";
			ret += "{_MaxEquipHpPotionCount : " + _MaxEquipHpPotionCount.ToString() + "} ";
			ret += "{_MaxAdditivePassiveCount : " + _MaxAdditivePassiveCount.ToString() + "} ";
			ret += "{_MaxBuffCount : " + _MaxBuffCount.ToString() + "} ";
			ret += "{_MaxItemMergeCount : " + _MaxItemMergeCount.ToString() + "} ";
			// The single float uses current-culture formatting as well.
			ret += "{_NoBuff_EquipmentValue : " + _NoBuff_EquipmentValue.ToString() + "} ";
			ret += "{_Reset_Delivery_Value : " + string.Join(",", _Reset_Delivery_Value.ToArray()) + "} ";
			ret += "{_Delivery_Done_Reward : " + _Delivery_Done_Reward.ToString() + "} ";
			ret += "{_MaxDeliveryCount : " + _MaxDeliveryCount.ToString() + "} ";
			ret += "{_Dungeon_Speical_Floor : " + _Dungeon_Speical_Floor.ToString() + "} ";
			ret += "{_BossDungeonFloor : " + _BossDungeonFloor.ToString() + "} ";
			ret += "{_CostDungeonKey : " + _CostDungeonKey.ToString() + "} ";
			ret += "{_BlackSmith_Make_Cost : " + _BlackSmith_Make_Cost.ToString() + "} ";
			ret += "{_DailyQuestCount : " + _DailyQuestCount.ToString() + "} ";
			ret += "{_StageBuffValue : " + string.Join(",", _StageBuffValue.ToArray()) + "} ";
			// Each entry is followed by a space, so the result always ends with a trailing space.
			return ret;
		}
	}
}
