/*
 * Holds one monster's stats parsed from a row of text cells, and reads them back as strings by
 * column position or column name. The constructor trims the text columns, parses numeric columns
 * with the invariant culture, and splits comma-separated columns into lists. Parse failures are
 * logged through Unity's Debug.LogError instead of being thrown. GetStringDataByIndex, the
 * indexer, GetStringData and ToString all format the same thirteen fields in the same order, so
 * Length, the index cases and the name cases must change together.
 */
namespace Google2u
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using UnityEngine;

	#region Row Data
	[Serializable]
	public class Monster_DbRow : IGoogle2uRow
	{
		public string _PrefabName;	// _PrefabName
		public List<int> _Inc_Stat;	// _Inc_Stat
		public int _ATK;	// _ATK
		public int _DEF;	// _DEF
		public int _HP;	// _HP
		public float _CRI;	// _CRI
		public float _ATKSpeed;	// _ATKSpeed
		public List<float> _ATKTiming;	// _ATKTiming
		public float _MoveSpeed;	// _MoveSpeed
		public List<float> _Skill_ATK;	// _Skill_ATK
		public List<string> _Skill_Prefabs;	// _Skill_Prefabs
		public string _Skill_Cool_Time;	// _Skill_Cool_Time
		public int _Reward_Coin;	// _Reward_Coin
		static private Dictionary<string, int> lb;
		
		/// <summary>
		/// __PrefabName, __Skill_Cool_Time and the four list cells are dereferenced directly, so
		/// passing null for any of them throws. A null numeric scalar only fails TryParse and is
		/// logged.
		/// </summary>
		public Monster_DbRow(
			string __ID
			, string __PrefabName
			, string __Inc_Stat
			, string __ATK
			, string __DEF
			, string __HP
			, string __CRI
			, string __ATKSpeed
			, string __ATKTiming
			, string __MoveSpeed
			, string __Skill_ATK
			, string __Skill_Prefabs
			, string __Skill_Cool_Time
			, string __Reward_Coin
			)
		{
			// The lists are created before any parsing, so they are never null, and an empty or
			// all-comma cell leaves its list empty.
			_Inc_Stat = new List<int>();
			_ATKTiming = new List<float>();
			_Skill_ATK = new List<float>();
			_Skill_Prefabs = new List<string>();
			
			_PrefabName = __PrefabName.Trim();
			{
				int temp;
				// RemoveEmptyEntries drops empty pieces, so "3,,4" yields [3,4]. Pieces are not
				// trimmed, but NumberStyles.Any accepts surrounding whitespace, so "3, 4" also
				// yields [3,4].
				string[] splits = __Inc_Stat.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				for(int splitID=0; splitID<splits.Length;splitID++)
				{
					if(int.TryParse(splits[splitID], NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
						_Inc_Stat.Add(temp);
					}else{
						// A bad entry becomes 0 instead of being skipped, so list positions still
						// match the cell's entries: "5,x,7" gives [5,0,7].
						_Inc_Stat.Add(0);
						Debug.LogError("Failed To Convert _Inc_Stat string: " + splits[splitID] + " to int");
					}
				}
			}
			{
				int temp;
				// On failure _ATK keeps its default of 0, and the same holds for each scalar
				// numeric column below.
				if(int.TryParse(__ATK, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_ATK = temp;
				}else{
					Debug.LogError("Failed To Convert _ATK string: " + __ATK + " to int");
				}
			}
			{
				int temp;
				if(int.TryParse(__DEF, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_DEF = temp;
				}else{
					Debug.LogError("Failed To Convert _DEF string: " + __DEF + " to int");
				}
			}
			{
				int temp;
				if(int.TryParse(__HP, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_HP = temp;
				}else{
					Debug.LogError("Failed To Convert _HP string: " + __HP + " to int");
				}
			}
			{
				float temp;
				// InvariantCulture means a decimal point is always '.', whatever the device
				// locale; "0.5" gives 0.5; "0,5" does not fail but reads the comma as a
				// thousands separator and gives 5.
				if(float.TryParse(__CRI, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_CRI = temp;
				}else{
					Debug.LogError("Failed To Convert _CRI string: " + __CRI + " to float");
				}
			}
			{
				float temp;
				if(float.TryParse(__ATKSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_ATKSpeed = temp;
				}else{
					Debug.LogError("Failed To Convert _ATKSpeed string: " + __ATKSpeed + " to float");
				}
			}
			{
				float temp;
				string[] splits = __ATKTiming.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				for(int splitID=0; splitID<splits.Length;splitID++)
				{
					if(float.TryParse(splits[splitID], NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
						_ATKTiming.Add(temp);
					}else{
						// NaN marks a bad entry while keeping its position, as 0 does for
						// _Inc_Stat. Any arithmetic with it yields NaN, and every comparison with
						// it is false.
						_ATKTiming.Add(float.NaN);
						Debug.LogError("Failed To Convert _ATKTiming string: " + splits[splitID] + " to float");
					}
				}
			}
			{
				float temp;
				if(float.TryParse(__MoveSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_MoveSpeed = temp;
				}else{
					Debug.LogError("Failed To Convert _MoveSpeed string: " + __MoveSpeed + " to float");
				}
			}
			{
				float temp;
				string[] splits = __Skill_ATK.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				for(int splitID=0; splitID<splits.Length;splitID++)
				{
					if(float.TryParse(splits[splitID], NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
						_Skill_ATK.Add(temp);
					}else{
						_Skill_ATK.Add(float.NaN);
						Debug.LogError("Failed To Convert _Skill_ATK string: " + splits[splitID] + " to float");
					}
				}
			}
			{
				// Entries are trimmed after splitting, so "a, b" gives ["a","b"]. A space-only
				// entry, such as the middle of "a, ,b", survives RemoveEmptyEntries and becomes an
				// empty string.
				string[] splits = __Skill_Prefabs.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				for(int splitID=0; splitID<splits.Length;splitID++)
				{
					_Skill_Prefabs.Add(splits[splitID].Trim());
				}
			}
			// Kept as trimmed text with no numeric parsing, so any content is accepted here.
			_Skill_Cool_Time = __Skill_Cool_Time.Trim();
			{
				int temp;
				if(int.TryParse(__Reward_Coin, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)){
					_Reward_Coin = temp;
				}else{
					Debug.LogError("Failed To Convert _Reward_Coin string: " + __Reward_Coin + " to int");
				}
			}
		}
		/// <summary>
		/// Thirteen matches cases 0 to 12 of GetStringDataByIndex.
		/// </summary>
		public int Length{ get{ return 13; } }
		public string this[int i]{ get{ return GetStringDataByIndex(i); } }
		/// <summary>
		/// Index order follows field declaration order, and an index outside 0 to 12 returns an
		/// empty string rather than throwing. List columns are joined back with commas. Numbers use
		/// ToString with the current culture, unlike the invariant parsing in the constructor, so a
		/// float may print with a comma decimal separator on some locales.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string returnStr = string.Empty;
			switch(index)
			{
				case 0: returnStr = _PrefabName.ToString(); break;
				case 1: returnStr = string.Join(",", _Inc_Stat.ToArray()); break;
				case 2: returnStr = _ATK.ToString(); break;
				case 3: returnStr = _DEF.ToString(); break;
				case 4: returnStr = _HP.ToString(); break;
				case 5: returnStr = _CRI.ToString(); break;
				case 6: returnStr = _ATKSpeed.ToString(); break;
				case 7: returnStr = string.Join(",", _ATKTiming.ToArray()); break;
				case 8: returnStr = _MoveSpeed.ToString(); break;
				case 9: returnStr = string.Join(",", _Skill_ATK.ToArray()); break;
				case 10: returnStr = string.Join(",", _Skill_Prefabs.ToArray()); break;
				case 11: returnStr = _Skill_Cool_Time.ToString(); break;
				case 12: returnStr = _Reward_Coin.ToString(); break;
			}
			return returnStr;
		}
		/// <summary>
		/// The name must match the field name exactly, leading underscore included and
		/// case-sensitive; any other name yields an empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string returnStr = string.Empty;
			switch(colID)
			{
				case "_PrefabName": returnStr = _PrefabName.ToString(); break;
				case "_Inc_Stat": returnStr = string.Join(",", _Inc_Stat.ToArray()); break;
				case "_ATK": returnStr = _ATK.ToString(); break;
				case "_DEF": returnStr = _DEF.ToString(); break;
				case "_HP": returnStr = _HP.ToString(); break;
				case "_CRI": returnStr = _CRI.ToString(); break;
				case "_ATKSpeed": returnStr = _ATKSpeed.ToString(); break;
				case "_ATKTiming": returnStr = string.Join(",", _ATKTiming.ToArray()); break;
				case "_MoveSpeed": returnStr = _MoveSpeed.ToString(); break;
				case "_Skill_ATK": returnStr = string.Join(",", _Skill_ATK.ToArray()); break;
				case "_Skill_Prefabs": returnStr = string.Join(",", _Skill_Prefabs.ToArray()); break;
				case "_Skill_Cool_Time": returnStr = _Skill_Cool_Time.ToString(); break;
				case "_Reward_Coin": returnStr = _Reward_Coin.ToString(); break;
			}
			return returnStr;
		}
		/// <summary>
		/// Builds every column as "{name : value} " pairs in index order, with the same formatting
		/// as GetStringDataByIndex.
		/// </summary>
		public override string ToString()
		{
			string returnStr = string.Empty;
			returnStr += "{_PrefabName : " + _PrefabName.ToString()+"} ";
			returnStr += "{_Inc_Stat : " + string.Join(",", _Inc_Stat.ToArray())+"} ";
			returnStr += "{_ATK : " + _ATK.ToString()+"} ";
			returnStr += "{_DEF : " + _DEF.ToString()+"} ";
			returnStr += "{_HP : " + _HP.ToString()+"} ";
			returnStr += "{_CRI : " + _CRI.ToString()+"} ";
			returnStr += "{_ATKSpeed : " + _ATKSpeed.ToString()+"} ";
			returnStr += "{_ATKTiming : " + string.Join(",", _ATKTiming.ToArray())+"} ";
			returnStr += "{_MoveSpeed : " + _MoveSpeed.ToString()+"} ";
			returnStr += "{_Skill_ATK : " + string.Join(",", _Skill_ATK.ToArray())+"} ";
			returnStr += "{_Skill_Prefabs : " + string.Join(",", _Skill_Prefabs.ToArray())+"} ";
			returnStr += "{_Skill_Cool_Time : " + _Skill_Cool_Time.ToString()+"} ";
			returnStr += "{_Reward_Coin : " + _Reward_Coin.ToString()+"} ";
			return returnStr;
		}
	}
	#endregion
}
