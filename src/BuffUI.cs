/*
 * Previews and applies a buff that raises one item's buff points to the configured maximum. Awake
 * creates two detail panels, one under the before object and one under the after object.
 * SetItemData fills the first panel with the item as it is and the second with a clone set to the
 * maximum buff points, then shows the coin cost and the auto-buff check mark. StartBuff charges
 * that cost, writes the clone into the inventory slot, refreshes the inventory and character
 * stats, reports the quest and destroys this UI. SetAutoItemBuff flips a stored preference between
 * 0 and 1.
 */
using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class BuffUI : MonoBehaviour {

  public int _UniqueID;
  ItemData	_ItemData;
  
  public GameObject 	_BeforeObj;
  public GameObject 	_AfterObj;
  GameObject		_BeforeItemDetailInfo;
  GameObject		_AfterItemDetailInfo;
  
  public UILabel	_CostLabel;
  int			_Cost;
  
  void Awake () {
    _BeforeItemDetailInfo = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo", _BeforeObj.transform.FindChild("DetailUIPos").gameObject);
    _AfterItemDetailInfo = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo", _AfterObj.transform.FindChild("DetailUIPos").gameObject);    
  }
  
  public void	SetItemData(ItemData ItemData, int UniqueID)	{
    _UniqueID = UniqueID;
    
    _ItemData = ItemData;
    
    _BeforeItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(ItemData);
    
    ItemData _AfterItemData = GetBuffItemData(ItemData);
    _AfterItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(_AfterItemData, true);
    _AfterItemDetailInfo.GetComponent<ItemDetailInfo>().SetHighLightPassive();
    
    ShowBuffCost();
    ShowAutoItemBuffIcon();
  }
  
  public void 	SetAutoItemBuff()	{
    // A missing key reads as 0, so the first toggle turns auto-buff on.
    int _IsItemAutoBuff = PlayerPrefs.GetInt("AutoBuff");
    
    if(_IsItemAutoBuff == 1)	{
      PlayerPrefs.SetInt("AutoBuff", 0);
    }
    else	{
      PlayerPrefs.SetInt("AutoBuff", 1);
    }
    
    ShowAutoItemBuffIcon();
  }
  
  
  void	ShowAutoItemBuffIcon()	{
    GameObject	_UI_V = transform.FindChild("UI/AutoBuff/V").gameObject;
    
    if(PlayerPrefs.GetInt("AutoBuff") == 1)	{
      _UI_V.SetActive(true);
    }
    else	{
      _UI_V.SetActive(false);
    }
  }
  
  ItemData	GetBuffItemData(ItemData ItemData)	{
    ItemData _CloneItemData = ItemData.Clone();
    _CloneItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
    
    return _CloneItemData;
  }
  
  void	ShowBuffCost()	{
    _Cost = MyUtil.GetEquipItemBuffCost(_ItemData);
    _CostLabel.text = _Cost.ToString("n0");
  }
  
  
  public void StartBuff()	{
    // _Cost is set only by ShowBuffCost inside SetItemData, so SetItemData must run first. If the
    // coin deduction fails, nothing changes and the UI stays open.
    bool _IsSub = UserMgr.Singleton.SubCoin(_Cost);
    if(_IsSub == false)	{
      return;
    }
    
		MyAudioMgr.instance.PlaySound("Potal_01");
		SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/BuffEffect", MyUtil.GetMainUI());
    

    ItemData _AfterItemData = GetBuffItemData(_ItemData);
    // With a unique ID of 0, no inventory slot is overwritten. The refresh, quest check and
    // teardown still run.
    if(_UniqueID != 0) {
      MyUtil.OverwriteInventoryItem(_UniqueID, _AfterItemData);
    }
    
    MyInventoryUI _MyInventoryUI = MyUtil.GetMainUI().GetComponentInChildren<MyInventoryUI>();
    _MyInventoryUI.ReloadItemInfo();
    MyUtil.ReloadCharStat();
    
    CheckEquipmentBuff.Singleton.CheckBuffDone();
    
    
    MyUtil.CheckQuestCode(MyQuestCode.Use_Buff_01);
    
    Destroy(gameObject);
  }
}
