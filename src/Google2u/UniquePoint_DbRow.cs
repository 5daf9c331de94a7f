/// Auto generated code via Google2u. Care should be taken as any modifcations to this file
/// will be lost upon code regeneration.

using System;
using System.Linq;
using UnityEngine;
using System.Globalization;

namespace Google2u
{
// Row wrapper for type named UniquePoint_Db sheetName isCaseSensitive
[Serializable]
public class UniquePoint_DbRow : IGoogle2uRow
{
	// Constructor
	public UniquePoint_DbRow ( 
	string 
	__ID
	,string
	__MoveSpeed
	,string
	__IncMoveSpeed
	,string
	__MaxHP
	,string
	__IncMaxHP
	,string
	__ATK
	,string
	__IncATK
	,string
	__ATKSpeed
	,string
	__DEF
	,string
	__IncDEF
	,string
	__CRI
	,string
	__IncCRIDamage
	,string
	__BossAddDamage
	,string
	__DecBulletDamage
	,string
	__DoubleDamage
	,string
	__Penetration
	,string
	__Miss
	,string
	__IncCoin
	,string
	__IncSkillLv
	 )
	{
		// Each column is handled the same way: the text is parsed with the invariant culture and
		// NumberStyles.Any, and on success it is stored in the field. On failure an error is
		// logged and the field keeps its default of 0. Either way the constructor goes on to the
		// next column, so one bad cell does not stop the rest of the row from loading.
		float 
			MoveSpeed;
		// The invariant culture means the sheet must use '.' as the decimal mark whatever the
		// device locale. "1.5" becomes 1.5f, but "1,5" reads the comma as a group separator and
		// gives 15. NumberStyles.Any also accepts surrounding whitespace, a sign, an exponent such
		// as "2e3", and a currency symbol.
		if (float.TryParse (__MoveSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out MoveSpeed)) {
			_MoveSpeed = MoveSpeed;
		} else {
			// The log names the field and quotes the raw text. An empty or null cell also ends up
			// here, because neither parses.
			Debug.LogError ("Failed To Convert _MoveSpeed string: " + __MoveSpeed +" to float");
		}
		float 
			IncMoveSpeed;
		if (float.TryParse (__IncMoveSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out IncMoveSpeed)) {
			_IncMoveSpeed = IncMoveSpeed;
		} else {
			Debug.LogError ("Failed To Convert _IncMoveSpeed string: " + __IncMoveSpeed +" to float");
		}
		float 
			MaxHP;
		if (float.TryParse (__MaxHP, NumberStyles.Any, CultureInfo.InvariantCulture, out MaxHP)) {
			_MaxHP = MaxHP;
		} else {
			Debug.LogError ("Failed To Convert _MaxHP string: " + __MaxHP +" to float");
		}
		float 
			IncMaxHP;
		if (float.TryParse (__IncMaxHP, NumberStyles.Any, CultureInfo.InvariantCulture, out IncMaxHP)) {
			_IncMaxHP = IncMaxHP;
		} else {
			Debug.LogError ("Failed To Convert _IncMaxHP string: " + __IncMaxHP +" to float");
		}
		float 
			ATK;
		if (float.TryParse (__ATK, NumberStyles.Any, CultureInfo.InvariantCulture, out ATK)) {
			_ATK = ATK;
		} else {
			Debug.LogError ("Failed To Convert _ATK string: " + __ATK +" to float");
		}
		float 
			IncATK;
		if (float.TryParse (__IncATK, NumberStyles.Any, CultureInfo.InvariantCulture, out IncATK)) {
			_IncATK = IncATK;
		} else {
			Debug.LogError ("Failed To Convert _IncATK string: " + __IncATK +" to float");
		}
		float 
			ATKSpeed;
		if (float.TryParse (__ATKSpeed, NumberStyles.Any, CultureInfo.InvariantCulture, out ATKSpeed)) {
			_ATKSpeed = ATKSpeed;
		} else {
			Debug.LogError ("Failed To Convert _ATKSpeed string: " + __ATKSpeed +" to float");
		}
		float 
			DEF;
		if (float.TryParse (__DEF, NumberStyles.Any, CultureInfo.InvariantCulture, out DEF)) {
			_DEF = DEF;
		} else {
			Debug.LogError ("Failed To Convert _DEF string: " + __DEF +" to float");
		}
		float 
			IncDEF;
		if (float.TryParse (__IncDEF, NumberStyles.Any, CultureInfo.InvariantCulture, out IncDEF)) {
			_IncDEF = IncDEF;
		} else {
			Debug.LogError ("Failed To Convert _IncDEF string: " + __IncDEF +" to float");
		}
		float 
			CRI;
		if (float.TryParse (__CRI, NumberStyles.Any, CultureInfo.InvariantCulture, out CRI)) {
			_CRI = CRI;
		} else {
			Debug.LogError ("Failed To Convert _CRI string: " + __CRI +" to float");
		}
		float 
			IncCRIDamage;
		if (float.TryParse (__IncCRIDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out IncCRIDamage)) {
			_IncCRIDamage = IncCRIDamage;
		} else {
			Debug.LogError ("Failed To Convert _IncCRIDamage string: " + __IncCRIDamage +" to float");
		}
		float 
			BossAddDamage;
		if (float.TryParse (__BossAddDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out BossAddDamage)) {
			_BossAddDamage = BossAddDamage;
		} else {
			Debug.LogError ("Failed To Convert _BossAddDamage string: " + __BossAddDamage +" to float");
		}
		float 
			DecBulletDamage;
		if (float.TryParse (__DecBulletDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out DecBulletDamage)) {
			_DecBulletDamage = DecBulletDamage;
		} else {
			Debug.LogError ("Failed To Convert _DecBulletDamage string: " + __DecBulletDamage +" to float");
		}
		float 
			DoubleDamage;
		if (float.TryParse (__DoubleDamage, NumberStyles.Any, CultureInfo.InvariantCulture, out DoubleDamage)) {
			_DoubleDamage = DoubleDamage;
		} else {
			Debug.LogError ("Failed To Convert _DoubleDamage string: " + __DoubleDamage +" to float");
		}
		float 
			Penetration;
		if (float.TryParse (__Penetration, NumberStyles.Any, CultureInfo.InvariantCulture, out Penetration)) {
			_Penetration = Penetration;
		} else {
			Debug.LogError ("Failed To Convert _Penetration string: " + __Penetration +" to float");
		}
		float 
			Miss;
		if (float.TryParse (__Miss, NumberStyles.Any, CultureInfo.InvariantCulture, out Miss)) {
			_Miss = Miss;
		} else {
			Debug.LogError ("Failed To Convert _Miss string: " + __Miss +" to float");
		}
		float 
			IncCoin;
		if (float.TryParse (__IncCoin, NumberStyles.Any, CultureInfo.InvariantCulture, out IncCoin)) {
			_IncCoin = IncCoin;
		} else {
			Debug.LogError ("Failed To Convert _IncCoin string: " + __IncCoin +" to float");
		}
		float 
			IncSkillLv;
		if (float.TryParse (__IncSkillLv, NumberStyles.Any, CultureInfo.InvariantCulture, out IncSkillLv)) {
			_IncSkillLv = IncSkillLv;
		} else {
			Debug.LogError ("Failed To Convert _IncSkillLv string: " + __IncSkillLv +" to float");
		}
	}
	
	/// <summary>
	/// Reports 18 columns, one for each float field. It must stay in step with the case labels 0 to
	/// 17 in GetStringDataByIndex so that every index below Length hits a case.
	/// </summary>
	public int Length { get {return 18 ; } }
	
	// Indexer
	public string this[ int i ]
	{
		get
		{
			// Same result as the method call, so row[4] gives the _ATK value as text.
			return GetStringDataByIndex( i );
		}
	}
	
	/// <summary>
	/// Maps a zero-based column position to that field's value as text. The positions follow the
	/// field order, from _MoveSpeed at 0 to _IncSkillLv at 17.
	/// </summary>
	public string GetStringDataByIndex( int index)
	{
		// An index outside 0 to 17, negatives included, matches no case and returns this empty
		// string instead of throwing.
		string columnData = string.Empty;
		switch(index)
		{
			case 0:
				// A float.ToString() call with no arguments formats with the current culture. The
				// text returned here can therefore use a different decimal mark from the invariant
				// text the constructor parsed; for example, 1.5 may come back as "1,5".
				columnData = _MoveSpeed.ToString();
				break;
			case 1:
				columnData = _IncMoveSpeed.ToString();
				break;
			case 2:
				columnData = _MaxHP.ToString();
				break;
			case 3:
				columnData = _IncMaxHP.ToString();
				break;
			case 4:
				columnData = _ATK.ToString();
				break;
			case 5:
				columnData = _IncATK.ToString();
				break;
			case 6:
				columnData = _ATKSpeed.ToString();
				break;
			case 7:
				columnData = _DEF.ToString();
				break;
			case 8:
				columnData = _IncDEF.ToString();
				break;
			case 9:
				columnData = _CRI.ToString();
				break;
			case 10:
				columnData = _IncCRIDamage.ToString();
				break;
			case 11:
				columnData = _BossAddDamage.ToString();
				break;
			case 12:
				columnData = _DecBulletDamage.ToString();
				break;
			case 13:
				columnData = _DoubleDamage.ToString();
				break;
			case 14:
				columnData = _Penetration.ToString();
				break;
			case 15:
				columnData = _Miss.ToString();
				break;
			case 16:
				columnData = _IncCoin.ToString();
				break;
			case 17:
				columnData = _IncSkillLv.ToString();
				// A value that failed to parse is returned as "0". It cannot be told apart from a
				// cell that really held zero.
				break;
		}
		return columnData;
	}
	
	/// <summary>
	/// Looks up a column by its field name, leading underscore included, such as "_ATK". Matching
	/// is exact and case-sensitive, so "ATK" or "_atk" returns the empty string.
	/// </summary>
	public string GetStringData(string colID)
	{
		string columnData = string.Empty;
		// A null colID matches no case and, like an unknown name, leaves columnData empty.
		switch(colID)
		{
			case "_MoveSpeed":
				columnData = _MoveSpeed.ToString();
				break;
			case "_IncMoveSpeed":
				columnData = _IncMoveSpeed.ToString();
				break;
			case "_MaxHP":
				columnData = _MaxHP.ToString();
				break;
			case "_IncMaxHP":
				columnData = _IncMaxHP.ToString();
				break;
			case "_ATK":
				columnData = _ATK.ToString();
				break;
			case "_IncATK":
				columnData = _IncATK.ToString();
				break;
			case "_ATKSpeed":
				columnData = _ATKSpeed.ToString();
				break;
			case "_DEF":
				columnData = _DEF.ToString();
				break;
			case "_IncDEF":
				columnData = _IncDEF.ToString();
				break;
			case "_CRI":
				columnData = _CRI.ToString();
				break;
			case "_IncCRIDamage":
				columnData = _IncCRIDamage.ToString();
				break;
			case "_BossAddDamage":
				columnData = _BossAddDamage.ToString();
				break;
			case "_DecBulletDamage":
				columnData = _DecBulletDamage.ToString();
				break;
			case "_DoubleDamage":
				columnData = _DoubleDamage.ToString();
				break;
			case "_Penetration":
				columnData = _Penetration.ToString();
				break;
			case "_Miss":
				columnData = _Miss.ToString();
				break;
			case "_IncCoin":
				columnData = _IncCoin.ToString();
				break;
			case "_IncSkillLv":
				columnData = _IncSkillLv.ToString();
				break;
		}
		return columnData;
	}
	
	/// <summary>
	/// These public fields hold the parsed values that both getters and ToString read. Because the
	/// class is [Serializable], Unity can serialize them along with any object that holds this row.
	/// </summary>
	public float 
		_MoveSpeed;
	public float 
		_IncMoveSpeed;
	public float 
		_MaxHP;
	public float 
		_IncMaxHP;
	public float 
		_ATK;
	public float 
		_IncATK;
	public float 
		_ATKSpeed;
	public float 
		_DEF;
	public float 
		_IncDEF;
	public float 
		_CRI;
	public float 
		_IncCRIDamage;
	public float 
		_BossAddDamage;
	public float 
		_DecBulletDamage;
	public float 
		_DoubleDamage;
	public float 
		_Penetration;
	public float 
		_Miss;
	public float 
		_IncCoin;
	public float 
		_IncSkillLv;
	
	/// <summary>
	/// Builds one line of "{name : value} " pairs in column order, for example "{_MoveSpeed : 1.5}
	/// {_IncMoveSpeed : 0} ...". Every pair ends with a space, so the result has a trailing space.
	/// </summary>
	public override string ToString()
	{
		string temp = string.Empty;
		
		// Like the getters, this formats values with the current culture.
		temp += "{_MoveSpeed : " + _MoveSpeed.ToString () + "} ";
		temp += "{_IncMoveSpeed : " + _IncMoveSpeed.ToString () + "} ";
		temp += "{_MaxHP : " + _MaxHP.ToString () + "} ";
		temp += "{_IncMaxHP : " + _IncMaxHP.ToString () + "} ";
		temp += "{_ATK : " + _ATK.ToString () + "} ";
		temp += "{_IncATK : " + _IncATK.ToString () + "} ";
		temp += "{_ATKSpeed : " + _ATKSpeed.ToString () + "} ";
		temp += "{_DEF : " + _DEF.ToString () + "} ";
		temp += "{_IncDEF : " + _IncDEF.ToString () + "} ";
		temp += "{_CRI : " + _CRI.ToString () + "} ";
		temp += "{_IncCRIDamage : " + _IncCRIDamage.ToString () + "} ";
		temp += "{_BossAddDamage : " + _BossAddDamage.ToString () + "} ";
		temp += "{_DecBulletDamage : " + _DecBulletDamage.ToString () + "} ";
		temp += "{_DoubleDamage : " + _DoubleDamage.ToString () + "} ";
		temp += "{_Penetration : " + _Penetration.ToString () + "} ";
		temp += "{_Miss : " + _Miss.ToString () + "} ";
		temp += "{_IncCoin : " + _IncCoin.ToString () + "} ";
		temp += "{_IncSkillLv : " + _IncSkillLv.ToString () + "} ";
		
		return temp;
	}
}
}
