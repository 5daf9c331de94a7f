/*
 * Destroys a batch of inventory items behind a short timed progress display, then shows the total
 * pieces gained. SetUniqueIDList stores the IDs, looks up the reward item code in the first item's
 * table row, and starts the RunProgress coroutine. That coroutine fills the bar over two seconds
 * and then calls GetEnchantStone, which destroys every listed item, adds up the counts each
 * destroy returns, hides the progress panel and passes the total to ShowSuccessUI. ShowSuccessUI
 * rebuilds the reward icon, reloads the inventory list and runs one quest check per destroyed
 * item.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class BatchDestroyUI : MonoBehaviour {

  public GameObject	_ProgressUI;
	public GameObject	_SuccessUI;
  
	List<int> 		_UniqueIDList;
	string			_GetItemCode;
	
	// Use this for initialization
	void Start () {
  }
	
	public void	SetUniqueIDList(List<int> UniqueIDList)	{
		_UniqueIDList = UniqueIDList;
    
		// The reward code for the whole batch comes from the first ID alone. An empty list throws
		// here, before the coroutine starts or anything is destroyed.
		string	_ItemCode = MyUtil.GetItemDataWithUniqueID(_UniqueIDList[0])._ItemCode;
		
		_GetItemCode = G2U._Item_DB.GetRow(_ItemCode)._DestroyGetItem;
		
		StartCoroutine("RunProgress");
	}
  
  IEnumerator RunProgress() {    
    MyAudioMgr.instance.PlaySound("OpenUI_01");

		_ProgressUI.SetActive(true);
    
		UIProgressBar _ProgressBar = _ProgressUI.transform.FindChild("Progress").GetComponent<UIProgressBar>();
		UILabel	_Value = _ProgressUI.transform.FindChild("Value").GetComponent<UILabel>();
    
    float	_WaitTime = 2;
		float _Time = 0;
		while(true)	{
			_Time += Time.deltaTime;
			
			// With a two-second wait, 0.5 s of accumulated frame time gives a ratio of 0.25 and
			// the label "25%". The clamp makes the final frame read exactly 100%.
			float _Ratio = _Time / _WaitTime;
			_Ratio = Math.Min(_Ratio, 1);

      _ProgressBar.value = _Ratio;
      _Value.text = (_Ratio * 100).ToString("0") + "%";
			
			if(_ProgressBar.value >= 1)	{
				break;
			}
      
			yield return null;
		}
		
		MyAudioMgr.instance.PlaySound("Fail_01");
		
		GetEnchantStone();
	}
	
	void	GetEnchantStone()	{
    int _EnchantPieceCount = 0;
    
    for(int i = 0; i < _UniqueIDList.Count; i++)	{
      _EnchantPieceCount += MyUtil.DestroyItem(_UniqueIDList[i]);
    }
		
    
    _ProgressUI.SetActive(false);
    
		ShowSuccessUI(_EnchantPieceCount);		
	}
  
  void ShowSuccessUI(int EnchantPieceCount)  {
    _SuccessUI.SetActive(true);
    
		GameObject	_StoneGrid = _SuccessUI.transform.FindChild("UI/InfoUI/StoneGrid").gameObject;
    GameObject	_ShadowGrid = _SuccessUI.transform.FindChild("UI/InfoUI/ShadowGrid").gameObject;
    
		NGUITools.DestroyChildren(_StoneGrid.transform);
    
    for(int i = 0; i < _ShadowGrid.transform.childCount; i++)	{
      _ShadowGrid.transform.GetChild(i).gameObject.SetActive(false);
    }
    
    GameObject _ItemIconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _StoneGrid);
    _ItemIconObj.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.SpriteWithCount, _GetItemCode, EnchantPieceCount);
    
    _ShadowGrid.transform.GetChild(0).gameObject.SetActive(true);
    
		_StoneGrid.GetComponent<UIGrid>().Reposition();
    
    MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().ReloadItemList();
    
    for(int i = 0; i < _UniqueIDList.Count; i++)	{
      MyUtil.CheckQuestCode(MyQuestCode.Item_Destroy_01);
    }
  }
  
  
  public void DestroyUI()	{
    Destroy(gameObject);
  }
  
  public void HideSuccessUI()	{
    _SuccessUI.SetActive(false);
  }
}
