/*
 * Lists the passive bonuses a character gains at each level and locks those above the current
 * level. SetCharCode keeps the first two underscore-separated parts of the code, then rebuilds the
 * list. It probes table rows named with "_Lv1", "_Lv2" and so on, stopping at the first missing
 * row.
 */
using System;

using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class LevelUpInfoUI : MonoBehaviour {
		
  public string _CharCode;
  public GameObject _List;

  public UILabel _CurrentLvLabel;
	
  public void SetCharCode(string CharCode)	{    
    // "X_Y_Z" becomes "X_Y". A code with no underscore has no second part and throws here.
    _CharCode = CharCode.Split('_')[0] + "_" + CharCode.Split('_')[1];
    
    ShowLevelUpInfoList();
  }  
  
  void ShowLevelUpInfoList()	{
    CharData _CharData = MyUtil.GetCurrentCharData();
		_CurrentLvLabel.text = "Lv." + _CharData._Level;
		
		int LevelIndex = 1;
		
		NGUITools.DestroyChildren(_List.transform);
		
		while(true)	{
			string _LevelCode = _CharCode + "_Lv" + LevelIndex;
			
			Char_DbRow _CharDB = G2U._Char_DB.GetRow(_LevelCode);
			if(_CharDB == null)	{
				break;
			}
			
			string _PassiveType = _CharDB._GetPassive_Type;
	    float _Value = _CharDB._GetPassive_Value;
            
			// A level with an empty passive type gets no slot, but the index still advances to the
			// next level.
			if(!_PassiveType.Equals(string.Empty))	{					
				GameObject _SlotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/LevelUpInfoSlot", _List);
				bool _IsLock = false;
				if((int) _CharData._Level < LevelIndex)	{
					_IsLock = true;
				}
				
				_SlotObj.GetComponent<LevelUpInfoSlot>().SetLevelUpInfoSlot(_PassiveType, _Value, LevelIndex, _IsLock);
			}
			
			LevelIndex++;
		}
    
    _List.GetComponent<UIGrid>().Reposition();		
	}  
}
