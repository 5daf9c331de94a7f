/*
 * Shows the result of destroying one item. One slot holds a copy of the source item's icon object;
 * the other holds the stone reward icon, with its count and localized name. SetItemData clears
 * both slots before filling them, then starts a coroutine that reloads the inventory list one
 * second later. HideUI destroys the whole object.
 */
using System.Collections;
using System.Collections.Generic;

using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class DestroyEffectUI : MonoBehaviour {
  
  public GameObject	  _StoneItemSlot;
  public GameObject	  _SourceItemSlot;
  public UILabel	    _StoneCountLabel;
  public UILabel	    _StoneNameLabel;
	
	// Use this for initialization
	void Start () {
	}
  
  
  public void	SetItemData(GameObject SourceItemObject, string StoneItemCode, int StoneCount)	{
    NGUITools.DestroyChildren(_SourceItemSlot.transform);
    GameObject _ItemIcon = Instantiate(SourceItemObject) as GameObject;
    // The copy is re-parented by hand, so its position and scale are reset to sit centred and
    // unscaled inside the slot.
    _ItemIcon.transform.parent = _SourceItemSlot.transform;
    _ItemIcon.transform.localPosition = Vector3.zero;
    _ItemIcon.transform.localScale = Vector3.one;
    
    
    NGUITools.DestroyChildren(_StoneItemSlot.transform);
    GameObject _StoneIconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _StoneItemSlot);
    _StoneIconObj.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, StoneItemCode);
    
    _StoneCountLabel.text = StoneCount.ToString("n0");
    _StoneNameLabel.text = MyUtil.GetItemName(StoneItemCode);
    
    StartCoroutine("ReloadInventory");
  }
  
  IEnumerator	ReloadInventory()	{
    yield return new WaitForSeconds(1f);
    MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>().ReloadItemList();    
  }
  
  public void HideUI()	{
    Destroy(gameObject);
  }
}
