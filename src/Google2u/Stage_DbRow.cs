/*
 * Holds one row of stage data built entirely from strings. The constructor trims the text columns,
 * parses the integer columns with the invariant culture, and splits the comma-separated columns
 * into lists. A value that fails to parse is reported through Debug.LogError; a scalar keeps its
 * default 0, and a list entry becomes 0. The indexer and GetStringDataByIndex read columns back by
 * position 0 to 19, GetStringData reads them by column name, and ToString builds a one-line dump;
 * all three rejoin lists with commas. The __ID argument is accepted but not stored or returned by
 * any accessor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;
using System.Globalization;
namespace Google2u
{
	[Serializable]
	public class Stage_DbRow : IGoogle2uRow
	{
		private static Dictionary<string, Int32> ld;
		public string _Event_Code;
		public string _Stage_Type;
		public string _Map;
		public string _Weather;
		public Int32 _Mob_Lv;
		public List<string> _Wave1_Mob_List;
		public List<string> _Wave2_Mob_List;
		public string _Start_Point;
		public string _Bullet_Time;
		public string _Homing_Bullet_Time;
		public Int32 _Max_Homing_Bullet_Count;
		public Int32 _Reward_Exp;
		public Int32 _Drop_Item_Probability;
		public List<string> _Drop_Item_List;
		public List<Int32> _Drop_Item_List_Probability;
		public Int32 _Gimmick_Probability;
		public Int32 _Reward_BP;
		public Int32 _Reward_Coin;
		public List<Int32> _Buff_Cost;
		public string _Clear_Reward;
		/// <summary>
		/// Trim or Split is called on every argument except __ID and the scalar integer columns, so
		/// those arguments must be non-null. Int32.TryParse returns false on null, so a null
		/// integer column is only logged. Fields are filled in column order.
		/// </summary>
		public Stage_DbRow(string __ID,string __Event_Code,string __Stage_Type,string __Map,string __Weather,string __Mob_Lv,string __Wave1_Mob_List,string __Wave2_Mob_List,string __Start_Point,string __Bullet_Time,string __Homing_Bullet_Time,string __Max_Homing_Bullet_Count,string __Reward_Exp,string __Drop_Item_Probability,string __Drop_Item_List,string __Drop_Item_List_Probability,string __Gimmick_Probability,string __Reward_BP,string __Reward_Coin,string __Buff_Cost,string __Clear_Reward)
		{
			// The lists are created before any parsing, so they exist even when a list column is
			// empty or holds only commas, and the later Add calls and string.Join calls have
			// something to work on.
			_Wave1_Mob_List = new List<string>();
			_Wave2_Mob_List = new List<string>();
			_Drop_Item_List = new List<string>();
			_Drop_Item_List_Probability = new List<Int32>();
			_Buff_Cost = new List<Int32>();
			_Event_Code = __Event_Code.Trim();
			_Stage_Type = __Stage_Type.Trim();
			_Map = __Map.Trim();
			_Weather = __Weather.Trim();
			Int32 temp_Mob_Lv;
			// NumberStyles.Any with the invariant culture accepts surrounding whitespace, a sign,
			// thousands separators and a zero fraction, so "1,200" gives 1200 and "12.0" gives 12,
			// while "12.5" or "abc" fail. On failure _Mob_Lv is left at 0 and only a log entry
			// marks the bad cell.
			if (Int32.TryParse (__Mob_Lv, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Mob_Lv)) {
				_Mob_Lv = temp_Mob_Lv;
			} else {
				Debug.LogError("Failed To Convert _Mob_Lv string: " + __Mob_Lv + " to int");
            }
			// RemoveEmptyEntries drops only truly empty pieces before trimming, so "a,,b" gives
			// [a, b], but "a, ,b" gives [a, "", b] because the single space survives the split and
			// is then trimmed to an empty string.
			string[] array_Wave1_Mob_List = __Wave1_Mob_List.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for (int i =0; i<array_Wave1_Mob_List.Length; i++)
			{
				_Wave1_Mob_List.Add(array_Wave1_Mob_List[i].Trim());
			}
			string[] array_Wave2_Mob_List = __Wave2_Mob_List.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for (int i =0; i<array_Wave2_Mob_List.Length; i++)
			{
				_Wave2_Mob_List.Add(array_Wave2_Mob_List[i].Trim());
			}
			_Start_Point = __Start_Point.Trim();
			_Bullet_Time = __Bullet_Time.Trim();
			_Homing_Bullet_Time = __Homing_Bullet_Time.Trim();
			Int32 temp_Max_Homing_Bullet_Count;
			// Same parse-or-log pattern as _Mob_Lv: a bad cell leaves the field at 0 rather than
			// throwing.
			if (Int32.TryParse (__Max_Homing_Bullet_Count, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Max_Homing_Bullet_Count)) {
				_Max_Homing_Bullet_Count = temp_Max_Homing_Bullet_Count;
			} else {
				Debug.LogError("Failed To Convert _Max_Homing_Bullet_Count string: " + __Max_Homing_Bullet_Count + " to int");
            }
			Int32 temp_Reward_Exp;
			if (Int32.TryParse (__Reward_Exp, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Reward_Exp)) {
				_Reward_Exp = temp_Reward_Exp;
			} else {
				Debug.LogError("Failed To Convert _Reward_Exp string: " + __Reward_Exp + " to int");
            }
			Int32 temp_Drop_Item_Probability;
			if (Int32.TryParse (__Drop_Item_Probability, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Drop_Item_Probability)) {
				_Drop_Item_Probability = temp_Drop_Item_Probability;
			} else {
				Debug.LogError("Failed To Convert _Drop_Item_Probability string: " + __Drop_Item_Probability + " to int");
            }
			// Item names are split and trimmed the same way as the wave lists. Nothing here checks
			// that this list and the probability list below end up the same length.
			string[] array_Drop_Item_List = __Drop_Item_List.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for (int i =0; i<array_Drop_Item_List.Length; i++)
			{
				_Drop_Item_List.Add(array_Drop_Item_List[i].Trim());
			}
			// Each piece is parsed on its own, and whitespace around a piece is allowed by
			// NumberStyles.Any. Because the column is split on commas first, thousands separators
			// cannot be used inside a piece. A failed piece adds 0 instead of being skipped, which
			// keeps later positions in line: "10, x ,30" becomes [10, 0, 30] with one error
			// logged.
			string[] array_Drop_Item_List_Probability = __Drop_Item_List_Probability.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for (int i =0; i<array_Drop_Item_List_Probability.Length; i++)
			{
				Int32 temp_Drop_Item_List_Probability;
				if (Int32.TryParse (array_Drop_Item_List_Probability[i], NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Drop_Item_List_Probability)) {
					_Drop_Item_List_Probability.Add(temp_Drop_Item_List_Probability);
				} else {
					_Drop_Item_List_Probability.Add(0);
					Debug.LogError("Failed To Convert _Drop_Item_List_Probability string: " + array_Drop_Item_List_Probability[i] + " to int");
                }
			}
			// Gimmick, BP and coin values follow the same scalar rule: parsed invariantly, logged
			// and left at 0 on failure.
			Int32 temp_Gimmick_Probability;
			if (Int32.TryParse (__Gimmick_Probability, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Gimmick_Probability)) {
				_Gimmick_Probability = temp_Gimmick_Probability;
			} else {
				Debug.LogError("Failed To Convert _Gimmick_Probability string: " + __Gimmick_Probability + " to int");
            }
			Int32 temp_Reward_BP;
			if (Int32.TryParse (__Reward_BP, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Reward_BP)) {
				_Reward_BP = temp_Reward_BP;
			} else {
				Debug.LogError("Failed To Convert _Reward_BP string: " + __Reward_BP + " to int");
            }
			Int32 temp_Reward_Coin;
			if (Int32.TryParse (__Reward_Coin, NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Reward_Coin)) {
				_Reward_Coin = temp_Reward_Coin;
			} else {
				Debug.LogError("Failed To Convert _Reward_Coin string: " + __Reward_Coin + " to int");
            }
			// Buff costs use the same per-piece rule as the drop probabilities: "5,,abc" splits to
			// [5, abc] and is stored as [5, 0].
			string[] array_Buff_Cost = __Buff_Cost.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			for (int i =0; i<array_Buff_Cost.Length; i++)
			{
				Int32 temp_Buff_Cost;
				if (Int32.TryParse (array_Buff_Cost[i], NumberStyles.Any ,  CultureInfo.InvariantCulture, out temp_Buff_Cost)) {
					_Buff_Cost.Add(temp_Buff_Cost);
				} else {
					_Buff_Cost.Add(0);
					Debug.LogError("Failed To Convert _Buff_Cost string: " + array_Buff_Cost[i] + " to int");
                }
			}
			_Clear_Reward = __Clear_Reward.Trim();
		}
		/// <summary>
		/// Positional read-only access that delegates to GetStringDataByIndex, so it shares that
		/// method's empty-string result for unknown indices.
		/// </summary>
		public string this[int i]
		{
			get
			{
				return GetStringDataByIndex(i);
			}
		}
		/// <summary>
		/// Fixed at 20 to match cases 0 through 19 in GetStringDataByIndex. The constructor's __ID
		/// argument has no slot, so adding a column means updating this count and both switch
		/// statements.
		/// </summary>
		public int Length
		{
			get
			{
				return 20;
			}
		}
		/// <summary>
		/// Maps a position to a field in constructor column order, skipping __ID. Integers come
		/// back through ToString, so an input of "1,200" reads back as "1200". Lists come back
		/// comma-joined with no spaces, so a wave list parsed from "a , b" returns "a,b". Any index
		/// outside 0 to 19, including negatives, returns string.Empty rather than throwing.
		/// </summary>
		public string GetStringDataByIndex (int index)
		{
			string result = string.Empty;
			switch (index)
			{
				case 0:
				result = _Event_Code.ToString();
				break;
				case 1:
				result = _Stage_Type.ToString();
				break;
				case 2:
				result = _Map.ToString();
				break;
				case 3:
				result = _Weather.ToString();
				break;
				case 4:
				result = _Mob_Lv.ToString();
				break;
				case 5:
				result = string.Join(",", _Wave1_Mob_List.ToArray());
				break;
				case 6:
				result = string.Join(",", _Wave2_Mob_List.ToArray());
				break;
				case 7:
				result = _Start_Point.ToString();
				break;
				case 8:
				result = _Bullet_Time.ToString();
				break;
				case 9:
				result = _Homing_Bullet_Time.ToString();
				break;
				case 10:
				result = _Max_Homing_Bullet_Count.ToString();
				break;
				case 11:
				result = _Reward_Exp.ToString();
				break;
				case 12:
				result = _Drop_Item_Probability.ToString();
				break;
				case 13:
				result = string.Join(",", _Drop_Item_List.ToArray());
				break;
				case 14:
				result = string.Join(",", _Drop_Item_List_Probability.ToArray());
				break;
				case 15:
				result = _Gimmick_Probability.ToString();
				break;
				case 16:
				result = _Reward_BP.ToString();
				break;
				case 17:
				result = _Reward_Coin.ToString();
				break;
				case 18:
				result = string.Join(",", _Buff_Cost.ToArray());
				break;
				case 19:
				result = _Clear_Reward.ToString();
				break;
			}
			return result;
		}
		/// <summary>
		/// The lookup is by exact, case-sensitive column name including the leading underscore, for
		/// example "_Reward_Coin". An unknown name, a differently cased name, or a name without the
		/// underscore returns string.Empty. The string formatting matches GetStringDataByIndex for
		/// the same column.
		/// </summary>
		public string GetStringData(string colID)
		{
			string result = string.Empty;
			switch (colID)
			{
				case "_Event_Code":
				result = _Event_Code.ToString();
				break;
				case "_Stage_Type":
				result = _Stage_Type.ToString();
				break;
				case "_Map":
				result = _Map.ToString();
				break;
				case "_Weather":
				result = _Weather.ToString();
				break;
				case "_Mob_Lv":
				result = _Mob_Lv.ToString();
				break;
				case "_Wave1_Mob_List":
				result = string.Join(",", _Wave1_Mob_List.ToArray());
				break;
				case "_Wave2_Mob_List":
				result = string.Join(",", _Wave2_Mob_List.ToArray());
				break;
				case "_Start_Point":
				result = _Start_Point.ToString();
				break;
				case "_Bullet_Time":
				result = _Bullet_Time.ToString();
				break;
				case "_Homing_Bullet_Time":
				result = _Homing_Bullet_Time.ToString();
				break;
				case "_Max_Homing_Bullet_Count":
				result = _Max_Homing_Bullet_Count.ToString();
				break;
				case "_Reward_Exp":
				result = _Reward_Exp.ToString();
				break;
				case "_Drop_Item_Probability":
				result = _Drop_Item_Probability.ToString();
				break;
				case "_Drop_Item_List":
				result = string.Join(",", _Drop_Item_List.ToArray());
				break;
				case "_Drop_Item_List_Probability":
				result = string.Join(",", _Drop_Item_List_Probability.ToArray());
				break;
				case "_Gimmick_Probability":
				result = _Gimmick_Probability.ToString();
				break;
				case "_Reward_BP":
				result = _Reward_BP.ToString();
				break;
				case "_Reward_Coin":
				result = _Reward_Coin.ToString();
				break;
				case "_Buff_Cost":
				result = string.Join(",", _Buff_Cost.ToArray());
				break;
				case "_Clear_Reward":
				result = _Clear_Reward.ToString();break;
			}
			return result;
		}
		/// <summary>
		/// Concatenates every column as "{name : value} " with a trailing space after each pair,
		/// lists comma-joined, in the same order as GetStringDataByIndex. A row with map "M1"
		/// contributes "{_Map : M1} ". This is meant for log output and is not parsed back anywhere
		/// in this class.
		/// </summary>
		public override string ToString()
		{
			string result = string.Empty;
			result += "{_Event_Code : " + _Event_Code.ToString()  + "} ";
			result += "{_Stage_Type : " + _Stage_Type.ToString()  + "} ";
			result += "{_Map : " + _Map.ToString()  + "} ";
			result += "{_Weather : " + _Weather.ToString()  + "} ";
			result += "{_Mob_Lv : " + _Mob_Lv.ToString()  + "} ";
			result += "{_Wave1_Mob_List : " + string.Join(",", _Wave1_Mob_List.ToArray())  + "} ";
			result += "{_Wave2_Mob_List : " + string.Join(",", _Wave2_Mob_List.ToArray())  + "} ";
			result += "{_Start_Point : " + _Start_Point.ToString()  + "} ";
			result += "{_Bullet_Time : " + _Bullet_Time.ToString()  + "} ";
			result += "{_Homing_Bullet_Time : " + _Homing_Bullet_Time.ToString()  + "} ";
			result += "{_Max_Homing_Bullet_Count : " + _Max_Homing_Bullet_Count.ToString()  + "} ";
			result += "{_Reward_Exp : " + _Reward_Exp.ToString()  + "} ";
			result += "{_Drop_Item_Probability : " + _Drop_Item_Probability.ToString()  + "} ";
			result += "{_Drop_Item_List : " + string.Join(",", _Drop_Item_List.ToArray())  + "} ";
			result += "{_Drop_Item_List_Probability : " + string.Join(",", _Drop_Item_List_Probability.ToArray())  + "} ";
			result += "{_Gimmick_Probability : " + _Gimmick_Probability.ToString()  + "} ";
			result += "{_Reward_BP : " + _Reward_BP.ToString()  + "} ";
			result += "{_Reward_Coin : " + _Reward_Coin.ToString()  + "} ";
			result += "{_Buff_Cost : " + string.Join(",", _Buff_Cost.ToArray())  + "} ";
			result += "{_Clear_Reward : " + _Clear_Reward.ToString()  +"} ";
			return result;
		}
	}
}
