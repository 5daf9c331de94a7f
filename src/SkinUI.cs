/*
 * Fills a scrollable grid with one SkinSlotUI per skin of a character. GetSkinCount loads prefabs
 * named with the base code plus "_0", "_1" and so on until one is missing, so skins must be
 * numbered without gaps. ShowSkinSlotList then creates that many slots, gives each its code and
 * the None-button flag, and repositions the grid and scroll view.
 */
using System;

using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class SkinUI : MonoBehaviour {

  string	_BaseCode;
  
  public GameObject	_SlotGrid;
  public int		_SlotCount;
  
  
  bool			_IsNoneBtn;

  
  public void	SetCharBaseCode(string CharBaseCode, bool IsNoneBtn)	{
    _IsNoneBtn = IsNoneBtn;
    
    _BaseCode = CharBaseCode;
    
    ShowSkinSlotList();
  }
  
  
  
  void ShowSkinSlotList()	{   
    _SlotCount = GetSkinCount();
    
    for(int i = 0; i < _SlotCount; i++)	{
    GameObject _SlotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/SkinSlotUI", _SlotGrid);
    SkinSlotUI _SkinSlot = _SlotObj.GetComponent<SkinSlotUI>();
    _SkinSlot.SetSkinSlotData(_BaseCode + "_" + i, _IsNoneBtn);
    }
    
		_SlotGrid.GetComponent<UIGrid>().Reposition();
		_SlotGrid.GetComponentInParent<UIScrollView>().ResetPosition();
  }
  
  
  int	GetSkinCount()	{
    int Index = 0;
    
    while(true)	{
      string _CheckCode = _BaseCode + "_" + Index;
      UnityEngine.Object	_PrefabCheck = Resources.Load("Character/MyChar/" + _CheckCode);
      
      if(_PrefabCheck == null)	{
        break;
      }
      
      Index++;
    }
    
    return Index;
  }
}
