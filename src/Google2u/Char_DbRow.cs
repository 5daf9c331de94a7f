/*
 * Holds one row of a character stats table as typed fields. The constructor receives every cell as
 * a string, trims the two text cells and parses the numeric cells with the invariant culture. When
 * a cell fails to parse, it logs through Unity's Debug.LogError and leaves that field at its
 * default. Afterwards the values are read back as strings by position (Length, the indexer,
 * GetStringDataByIndex) or by column name (GetStringData), and ToString joins them all. Positions
 * 0 to 12 follow the field order, so a new column means changing the fields, constructor, both
 * switches, Length and ToString together.
 */
using UnityEngine;

namespace Google2u
{
  //  Database Table
  [System.Serializable]
  public class Char_DbRow : IGoogle2uRow
  {
    public  string _Name ;
    public  string _GetPassive_Type ;
    /// <summary>
    /// A numeric field keeps 0 when its cell fails to parse, so a stored 0 can mean either a real 0
    /// or a rejected cell; only the logged error tells them apart.
    /// </summary>
    public  float _GetPassive_Value; // 0
    public  int _CashPrice; // 0
    public  int _Skill_Slot; // 0
    public  int _MaxExp; // 0
    public  int _MaxHP; // 0
    public  int _DEF; // 0
    public  int _ATK; // 0
    public  float _ATKSpeed; // 0
    public  float _MoveSpeed; // 0
    public  int _LevelUpReward_Coin; // 0
    public  int _LevelUpReward_Cash; // 0
    private static System.Collections.Generic.Dictionary<string, int> kw;
    
    /// <summary>
    /// Cells arrive in column order after __ID, and each numeric cell is parsed on its own, so one
    /// bad cell logs one error without stopping the remaining fields from being filled.
    /// </summary>
    public Char_DbRow(string __ID, 
    string __Name, 
    string __GetPassive_Type, 
    string __GetPassive_Value, 
    string __CashPrice, 
    string __Skill_Slot, 
    string __MaxExp, 
    string __MaxHP, 
    string __DEF, 
    string __ATK, 
    string __ATKSpeed, 
    string __MoveSpeed, 
    string __LevelUpReward_Coin, 
    string __LevelUpReward_Cash
    )
    {
      _Name  = __Name.Trim();
      _GetPassive_Type  = __GetPassive_Type.Trim();
      float _GetPassive_Value_out;
      // NumberStyles.Any with the invariant culture reads '.' as the decimal point and ',' as a
      // group separator and allows surrounding whitespace, so " 1,234.5 " becomes 1234.5 while
      // "1,5" becomes 15 rather than 1.5.
      if( float.TryParse(__GetPassive_Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _GetPassive_Value_out) ){ //Parse FLOAT Succeeded PASS
      _GetPassive_Value=_GetPassive_Value_out;
      }else{ // Parse FLOAT FAILED LOG Error
      // Construction continues after this error, with _GetPassive_Value left at 0.
      Debug.LogError("Failed To Convert _GetPassive_Value string: "+ __GetPassive_Value + " to float");
    }
      int _CashPrice_out;
      // An integer cell such as "3.0" still parses as 3 under NumberStyles.Any; only a real
      // fraction such as "3.5" fails, is logged and leaves the field at 0.
      if( int.TryParse(__CashPrice, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _CashPrice_out) ){ //Parse INT Succeeded PASS
      _CashPrice=_CashPrice_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _CashPrice string: "+ __CashPrice + " to int");
    }
      int _Skill_Slot_out;
      if( int.TryParse(__Skill_Slot, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _Skill_Slot_out) ){ //Parse INT Succeeded PASS
      _Skill_Slot=_Skill_Slot_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _Skill_Slot string: "+ __Skill_Slot + " to int");
    }
      int _MaxExp_out;
      if( int.TryParse(__MaxExp, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _MaxExp_out) ){ //Parse INT Succeeded PASS
      _MaxExp=_MaxExp_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _MaxExp string: "+ __MaxExp + " to int");
    }
      int _MaxHP_out;
      if( int.TryParse(__MaxHP, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _MaxHP_out) ){ //Parse INT Succeeded PASS
      _MaxHP=_MaxHP_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _MaxHP string: "+ __MaxHP + " to int");
    }
      int _DEF_out;
      if( int.TryParse(__DEF, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _DEF_out) ){ //Parse INT Succeeded PASS
      _DEF=_DEF_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _DEF string: "+ __DEF + " to int");
    }
      int _ATK_out;
      if( int.TryParse(__ATK, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _ATK_out) ){ //Parse INT Succeeded PASS
      _ATK=_ATK_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _ATK string: "+ __ATK + " to int");
    }
      float _ATKSpeed_out;
      // NumberStyles.Any includes AllowExponent, so a cell such as "1e-1" is accepted here and
      // stored as 0.1.
      if( float.TryParse(__ATKSpeed, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _ATKSpeed_out) ){ //Parse FLOAT Succeeded PASS
      _ATKSpeed=_ATKSpeed_out;
      }else{ // Parse FLOAT FAILED LOG Error
      Debug.LogError("Failed To Convert _ATKSpeed string: "+ __ATKSpeed + " to float");
    }
      float _MoveSpeed_out;
      if( float.TryParse(__MoveSpeed, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _MoveSpeed_out) ){ //Parse FLOAT Succeeded PASS
      _MoveSpeed=_MoveSpeed_out;
      }else{ // Parse FLOAT FAILED LOG Error
      Debug.LogError("Failed To Convert _MoveSpeed string: "+ __MoveSpeed + " to float");
    }
      int _LevelUpReward_Coin_out;
      // An amount beyond int's range fails TryParse and is logged instead of wrapping around, so a
      // reward cell of "3000000000" leaves the field at 0.
      if( int.TryParse(__LevelUpReward_Coin, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _LevelUpReward_Coin_out) ){ //Parse INT Succeeded PASS
      _LevelUpReward_Coin=_LevelUpReward_Coin_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _LevelUpReward_Coin string: "+ __LevelUpReward_Coin + " to int");
    }
      int _LevelUpReward_Cash_out;
      if( int.TryParse(__LevelUpReward_Cash, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _LevelUpReward_Cash_out) ){ //Parse INT Succeeded PASS
      _LevelUpReward_Cash=_LevelUpReward_Cash_out;
      }else{ // Parse INT FAILED LOG Error
      Debug.LogError("Failed To Convert _LevelUpReward_Cash string: "+ __LevelUpReward_Cash + " to int");
    }
    }
    
    /// <summary>
    /// Counts the 13 values reachable by index, 0 to 12; the ID passed to the constructor is not
    /// among them.
    /// </summary>
    public int Length
    {
      get
      {
        return 13;
      }
    }
    
    /// <summary>
    /// Read-only shorthand for GetStringDataByIndex, so row[3] gives the cash price as text.
    /// </summary>
    public string this [int i]
    {
      get
      {
        return GetStringDataByIndex(i);
      }
    }
    
    public string GetStringDataByIndex(int index)
    {
      string _s = string.Empty;
      // An index outside 0 to 12 matches no case and returns the empty string instead of throwing,
      // so a loop bounded by Length never sees it but a wrong index fails silently.
      switch(index)
      {
        case 0:
          _s = _Name.ToString();
          break;
        case 1:
          _s = _GetPassive_Type.ToString();
          break;
        case 2:
          // Floats are formatted with the current culture although they were parsed with the
          // invariant one, so 1.5 can come back as "1,5" on a machine whose decimal separator is a
          // comma.
          _s = _GetPassive_Value.ToString();
          break;
        case 3:
          _s = _CashPrice.ToString();
          break;
        case 4:
          _s = _Skill_Slot.ToString();
          break;
        case 5:
          _s = _MaxExp.ToString();
          break;
        case 6:
          _s = _MaxHP.ToString();
          break;
        case 7:
          _s = _DEF.ToString();
          break;
        case 8:
          _s = _ATK.ToString();
          break;
        case 9:
          _s = _ATKSpeed.ToString();
          break;
        case 10:
          _s = _MoveSpeed.ToString();
          break;
        case 11:
          _s = _LevelUpReward_Coin.ToString();
          break;
        case 12:
          _s = _LevelUpReward_Cash.ToString();
          break;
      }
      return _s;
    }
    
    public string GetStringData(string colID)
    {
      string _s = string.Empty;
      // Keys are the field names with their leading underscore and match case-sensitively, so
      // "Name" or "_name" falls through and yields the empty string.
      switch(colID)
      {
        case "_Name":
          _s = _Name.ToString();
          break;
        case "_GetPassive_Type":
          _s = _GetPassive_Type.ToString();
          break;
        case "_GetPassive_Value":
          _s = _GetPassive_Value.ToString();
          break;
        case "_CashPrice":
          _s = _CashPrice.ToString();
          break;
        case "_Skill_Slot":
          _s = _Skill_Slot.ToString();
          break;
        case "_MaxExp":
          _s = _MaxExp.ToString();
          break;
        case "_MaxHP":
          _s = _MaxHP.ToString();
          break;
        case "_DEF":
          _s = _DEF.ToString();
          break;
        case "_ATK":
          _s = _ATK.ToString();
          break;
        case "_ATKSpeed":
          _s = _ATKSpeed.ToString();
          break;
        case "_MoveSpeed":
          _s = _MoveSpeed.ToString();
          break;
        case "_LevelUpReward_Coin":
          _s = _LevelUpReward_Coin.ToString();
          break;
        case "_LevelUpReward_Cash":
          _s = _LevelUpReward_Cash.ToString();
          break;
      }
      return _s;
    }
    
    public override string ToString()
    {
      string _s = string.Empty;
      // Each pair is written as "{_Field : value} " with a trailing space, in the same column
      // order as the index switch; floats again use the current culture.
      _s += "{_Name : " + _Name.ToString() +"} ";
      _s += "{_GetPassive_Type : " + _GetPassive_Type.ToString() +"} ";
      _s += "{_GetPassive_Value : " + _GetPassive_Value.ToString() +"} ";
      _s += "{_CashPrice : " + _CashPrice.ToString() +"} ";
      _s += "{_Skill_Slot : " + _Skill_Slot.ToString() +"} ";
      _s += "{_MaxExp : " + _MaxExp.ToString() +"} ";
      _s += "{_MaxHP : " + _MaxHP.ToString() +"} ";
      _s += "{_DEF : " + _DEF.ToString() +"} ";
      _s += "{_ATK : " + _ATK.ToString() +"} ";
      _s += "{_ATKSpeed : " + _ATKSpeed.ToString() +"} ";
      _s += "{_MoveSpeed : " + _MoveSpeed.ToString() +"} ";
      _s += "{_LevelUpReward_Coin : " + _LevelUpReward_Coin.ToString() +"} ";
      _s += "{_LevelUpReward_Cash : " + _LevelUpReward_Cash.ToString() +"} ";
      return _s;
    }
  }
}
