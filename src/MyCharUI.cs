/*
 * Builds the character screen from the current character data: name, level and experience bar,
 * equipped items, skin icon, a sprite copy of the character, passive stats, nickname and play
 * time. Start runs ReloadMyCharUI, which other screens also call after a change, and then fills
 * the nickname and play-time labels. Buttons open the skin picker, the level-up list, a filtered
 * item list, or the character shop, which replaces this screen. OnDestroy saves the user data, so
 * changes are persisted whichever way the screen is left.
 */
using System;
using System.IO;

using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class MyCharUI : MonoBehaviour  {

  public GameObject _DetailUI;
  
  public UILabel _CharNameLabel;
  public UILabel _LevelLabel;
  public UIProgressBar _ExpProgress;
  public UILabel _ExpPercentLabel;
  public GameObject _UpExpValue;
  
  public UILabel _CurrentExp;
  
  public GameObject _CharPos;
  
  public GameObject _EquipItemUI;
  public GameObject _ItemListUI;
  
  public GameObject _LevelUpInfoUI;
  public GameObject _ActionPointUI;
  
  public UILabel _NickLabel;

  public GameObject _CharStatUI;
  
  public UILabel _PlayTimeLabel;
	
  
  // Use this for initialization
  void Start () {
    ReloadMyCharUI();
    ShowNick();
    ShowPlayTime();        
  }
  
  
  void ShowPlayTime()	{
    // _PlayTime is cast to a string and parsed. A value that is not a whole number throws here.
    long PlayTimeMinutes = long.Parse((string) UserMgr.Singleton._PlayTime);
    
    // The stored play time counts minutes, so 125 gives 2 hours and 5 minutes.
    long Hour = PlayTimeMinutes/60;
    long Minute = PlayTimeMinutes%60;
    
    string HourText = MyUtil.GetLocalizeTextWithKey("Hour_01");
    string MinText = MyUtil.GetLocalizeTextWithKey("Min_01");
    
    _PlayTimeLabel.text = Hour.ToString("n0") + HourText + " " + Minute.ToString() + MinText; 
  }
  
  
  void ShowNick()	{
    _NickLabel.text = (string) UserMgr.Singleton._Nick;
  }
  
  
  void MakeCharObj() {
    NGUITools.DestroyChildren(_CharPos.transform);
    
    CharData _CharData = MyUtil.GetCurrentCharData();
    string _CharBaseCode = _CharData.GetCharCode();
    
    // The prefab path is built from the character code, so each character needs a prefab of that
    // name under Character/MyChar.
    GameObject _CharObj = SimpleScript.MakeObjectWithParent("Character/MyChar/" + _CharBaseCode, _CharPos);
    Player _PlayerCharactor = _CharObj.GetComponent<Player>();
    _PlayerCharactor.SetCharDataWithCharType(_CharData, MyCharType.Player);    
    
    _PlayerCharactor.SetJustSprite();
    
	// The negative x scale mirrors the sprite horizontally, while every axis is scaled by 100.
	_CharObj.transform.localScale = new Vector3(-100, 100, 100);
  }
  
  public void	TouchChangeCharBtn()	{
    SimpleScript.MakeObjectWithParent("UI/Lobby/Shop/CharShopUI", LobbyMainUI.Singleton._MainUI);
    
    Destroy(gameObject);
  }
  
  public void ShowLevelUpInfoUI()	{
    string _CharCode = MyUtil.GetCurrentCharDBCode();
    
    _LevelUpInfoUI.GetComponent<LevelUpInfoUI>().SetCharCode(_CharCode);
    _LevelUpInfoUI.SetActive(true);
  }
  
  
  
  UILabel	GetDetailUILabel(string Path)	{
    return _DetailUI.transform.FindChild(Path).GetComponent<UILabel>();
  }
  
  GameObject	GetDetailGameObject(string Path)	{
    return _DetailUI.transform.FindChild(Path).gameObject;
  }
  
  
  void	ShowCharPassiveUI()	{
    NGUITools.DestroyChildren(_CharStatUI.transform);
    GameObject _PassiveObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/CharPassiveUI", _CharStatUI);    
    _PassiveObj.GetComponent<CharPassiveUI>().SetCharData(MyUtil.GetCurrentCharData());
    
    _PassiveObj.GetComponent<UIGrid>().Reposition();
    _CharStatUI.GetComponentInParent<UIScrollView>().ResetPosition();
  }  
  
  
  void	ShowCharInfo()	{
    CharData _CharData = MyUtil.GetCurrentCharData();    
    
    _CharNameLabel.text = MyUtil.GetLocalizeTextWithKey(_CharData._Name);
    
    _LevelLabel.text = _CharData._Level.ToString("n0");
		// A missing next-level row marks the level as the maximum with a "(Max)" suffix. The
		// [8a8a8a] prefix is an NGUI colour code that makes the suffix grey.
		string _NextLevelDBCode = "Char_01_Lv" + (_CharData._Level + 1).ToString();
		if(G2U._Char_DB.GetRow(_NextLevelDBCode) == null)	{
			_LevelLabel.text += "[8a8a8a](Max)";
		}
    
    int _MaxExp = MyUtil.GetCurrentMaxExp();
    
    // The bar fill is current experience divided by the level's maximum: 250 of 1,000 gives 0.25
    // and "25%". Truncating instead of rounding keeps 99.9% from showing as 100%.
    _ExpProgress.value = ((int) _CharData._Exp) / (float)_MaxExp;
    _ExpPercentLabel.text = System.Math.Truncate(_ExpProgress.value * 100.0f).ToString("0") + "%";
    _CurrentExp.text = "(" + _CharData._Exp.ToString("n0") + "/" + _MaxExp.ToString("n0") + ")";
    
    // At or above the level cap, the bar is forced full and the label reads "Max", overriding the
    // values just set.
    if(((int) _CharData._Level) >= UserMgr._MaxCharLv)	{
      _ExpProgress.value = 1;
      _ExpPercentLabel.text = "Max";
    }
  }
  
  void ShowEquipItem()	{
    NGUITools.DestroyChildren(_EquipItemUI.transform.FindChild("Weapon"));
    NGUITools.DestroyChildren(_EquipItemUI.transform.FindChild("Shield"));
    NGUITools.DestroyChildren(_EquipItemUI.transform.FindChild("Accessori"));
    
    CharData _CharData = MyUtil.GetCurrentCharData();

    // An entry whose unique ID no longer resolves to an item is removed from the equipped list.
    // Decrementing i makes sure the next entry, now shifted into this index, is not skipped.
    for(int i = 0; i < _CharData._Equip_Item.Count; i++)	{
      ItemData _ItemData = MyUtil.GetItemDataWithUniqueID(_CharData._Equip_Item[i]._UniqueId);      
      if(_ItemData == null)	{
        _CharData._Equip_Item.RemoveAt(i);
        Destroy(gameObject);
        i--;
        continue;
      }
      
      GameObject _SlotObj = null;
      
      if(_CharData._Equip_Item[i]._ItemType == MyItemType.Weapon)	{
        GameObject _ParentObj = _EquipItemUI.transform.FindChild("Weapon").gameObject;
        _SlotObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ParentObj);
      }
      else if(_CharData._Equip_Item[i]._ItemType == MyItemType.Shield)	{
        GameObject _ParentObj = _EquipItemUI.transform.FindChild("Shield").gameObject;
        _SlotObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ParentObj);
      }
      else if(_CharData._Equip_Item[i]._ItemType == MyItemType.Accessori)	{
        GameObject _ParentObj = _EquipItemUI.transform.FindChild("Accessori").gameObject;
        _SlotObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ParentObj);
      }      

      ItemIcon _ItemIcon = _SlotObj.GetComponent<ItemIcon>();
      _ItemIcon.SetUniqueID(_CharData._Equip_Item[i]._UniqueId);
      _ItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);
      _ItemIcon._EquipIcon.SetActive(false);
    }    
    
    int _Index = _CharData._CurrentSkinIndex;
    string _CharBase = _CharData._Skin[_Index];
    
    UISprite	_CharSprite = _EquipItemUI.transform.FindChild("Skin").FindChild("Mask/Icon").GetComponent<UISprite>();
    _CharSprite.spriteName = _CharBase;    
	}  
	
	public void ShowSkinUI()	{
    GameObject _SkinUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/SkinUI", MyUtil.GetMainUI());
    CharData _CharData = MyUtil.GetCurrentCharData();
    
    _SkinUI.GetComponent<SkinUI>().SetCharBaseCode(_CharData._CharBaseCode, false);
    
  }
  
  public void	ShowItemList(GameObject sender)	{
    string ButtonName = sender.name;
    _ItemListUI.SetActive(true);
    
    // The pressed button's object name is converted to an item type, so button names must match
    // what StringConvertItemType accepts.
    MyItemType ItemSlotType = MyUtil.StringConvertItemType(ButtonName);
    
    _ItemListUI.GetComponent<ItemListUI>().ShowItemList(ItemSlotType);
    
  }	
  
  
  
  /// <summary>
  /// Each step clears its own container before rebuilding it, so repeated reloads do not stack
  /// duplicate icons, character objects or passive panels.
  /// </summary>
  public void ReloadMyCharUI()	{
    ShowEquipItem();
    ShowCharInfo();
    MakeCharObj();
    
    ShowCharPassiveUI();    
  }
  
  public void	OnDestroy()	{
    UserMgr.Singleton.SaveUserData();
  }
}
