/*
 * One slot in the skin picker, showing a skin's sprite, localized name, first passive bonus and
 * price, plus the button that fits its state. Awake caches child references through _transform, so
 * it must run before SetSkinSlotData. SetSkinSlotData loads the skin's table row and passive, then
 * draws the info, passive, button and price in that order. The button is None when the picker was
 * opened in that mode, In Use for the current skin, Equip for an owned skin (recording its index)
 * and Buy otherwise. TouchEquipBtn switches the current skin and refreshes stats and screens.
 * TouchBuyBtn asks for confirmation; once confirmed, CheckPrice charges coin or cash and BuySkin
 * adds the skin to the owned list.
 */
using System;

using Google2u;
using UnityEngine;
using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;
 
public class SkinSlotUI : MyClass {

  UILabel		_SkinNameLabel;
  
  UILabel		_BuffNameLabel;
  UILabel		_BuffValueLabel;
  
  UILabel		_NoBuffLabel;
  
  GameObject		_InUseBtn;
  GameObject		_BuyBtn;
  GameObject		_EquipBtn;
  
  GameObject		_NoneBtn;
  
	UISprite	_CharSprite;
	
  
  public ObscuredString	_SkinCode;
  /// <summary>
  /// This index is set only when ShowButton finds the skin in the owned list. TouchEquipBtn writes
  /// whatever value it holds.
  /// </summary>
  public ObscuredInt	_SkinIndex;
  
  public ObscuredInt	_CoinPrice;
  public ObscuredInt	_CashPrice;
  
  bool			_IsNoneBtn;
  
  Skin_DbRow 		_SkinDB;
  public Passive	_SkinPassive = new Passive();
  
  // Use this for initialization
	void Awake () {
		_CharSprite = _transform.FindChild("CharSprite").GetComponent<UISprite>();
		
    _SkinNameLabel = _transform.FindChild("Name").GetComponent<UILabel>();
    
    _BuffNameLabel = _transform.FindChild("Buff/Name").GetComponent<UILabel>();
    _BuffValueLabel = _transform.FindChild("Buff/Value").GetComponent<UILabel>();
    
    _NoBuffLabel =_transform.FindChild("Buff/NoBuff").GetComponent<UILabel>();
    
    _EquipBtn = _transform.FindChild("Equip").gameObject;
    _BuyBtn = _transform.FindChild("Buy").gameObject;
    _InUseBtn = _transform.FindChild("InUse").gameObject;
    
    _NoneBtn = _transform.FindChild("None").gameObject;
	}
  
  public void	SetSkinSlotData(string SkinCode, bool IsNoneBtn)	{
    _IsNoneBtn = IsNoneBtn;
    
    _SkinCode = SkinCode;
    _SkinDB = G2U._Skin_DB.GetRow(_SkinCode);    
    
    // This must run before ShowSkinPassiveInfo, which reads the passive it stores.
    SetSkinPassive();
    
    ShowSkinInfo();
    ShowSkinPassiveInfo();
    
    ShowButton();
    SetPrice();
  }
  
  
  void SetPrice()	{
    GameObject _CoinObj = _BuyBtn.transform.FindChild("Coin").gameObject;
    GameObject _CashObj = _BuyBtn.transform.FindChild("Cash").gameObject;
    
    _CoinObj.SetActive(false);
    _CashObj.SetActive(false);
    
    _CashPrice = _SkinDB._CashPrice;
    _CoinPrice = _SkinDB._CoinPrice;
    
    // Cash takes priority: a skin with both prices shows only the cash price, and a skin with
    // neither shows no price.
    if(_CashPrice > 0)	{
      _CashObj.SetActive(true);
      _CashObj.transform.GetComponentInChildren<UILabel>().text = _CashPrice.ToString("n0");
    }
    else if(_CoinPrice > 0)	{
      _CoinObj.SetActive(true);
      _CoinObj.transform.GetComponentInChildren<UILabel>().text = _CoinPrice.ToString("n0");
    }
  }
  
  void ShowButton()	{
    _InUseBtn.SetActive(false);
    _BuyBtn.SetActive(false);
    _EquipBtn.SetActive(false);
    _NoneBtn.SetActive(false);
    
    
    if(_IsNoneBtn)	{
      _NoneBtn.SetActive(true);
      return;
    }
    
    CharData _CharData = MyUtil.GetCurrentCharData();
    int _Index = _CharData._CurrentSkinIndex;
    string	_CurrentSkinCode = _CharData._Skin[_Index];
    
    // The current skin is checked before the owned-list scan, so the skin in use never shows an
    // Equip button.
    if(_CurrentSkinCode.Equals((string) _SkinCode)) {
      _InUseBtn.SetActive(true);
      
      return;
    }
    
    
    // The first owned entry matching the code supplies the index that is later written to
    // _CurrentSkinIndex.
    for(int i = 0; i < _CharData._Skin.Count; i++)	{
      if(_CharData._Skin[i].Equals(_SkinCode))	{
        _SkinIndex = i;
        
        _EquipBtn.SetActive(true);
        return;
      }
    }
    
    _BuyBtn.SetActive(true);
  }
  
  
  
  public void TouchEquipBtn()	{
    
    GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_PLACEHOLDER");
    
		CharData _CharData = MyUtil.GetCurrentCharData();
		_CharData._CurrentSkinIndex = _SkinIndex;
		
		
		MyUtil.ReloadCharStat();
		
		// The whole picker is hidden, not just this slot. The character screen, its stats and the
		// lobby character object are then rebuilt from the new index.
		GetComponentInParent<SkinUI>().gameObject.SetActive(false);
		MyUtil.GetMainUI().GetComponentInChildren<MyCharUI>().ReloadMyCharUI();
    
    SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", LobbyMainUI.Singleton._EffectUI);
    
    GameObject.Find("CharMgr").GetComponent<LobbyCharMgr>().ReloadCharObj();
    
    MyAudioMgr.instance.PlaySound("Equip_Item_01");
	}
	
	public void TouchBuyBtn()	{
    GameObject _SystemAlertUI = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI", LobbyMainUI.Singleton._MainUI);
    string _NoticeText = MyUtil.GetLocalizeTextWithKey("구입 확인");
    
    string _NameText = ("'" + _SkinNameLabel.text + "'");
    
    string _AlertText	= MyUtil.GetLocalizeTextWithKey("SkinBuyText", _NameText);
    
    _SystemAlertUI.GetComponent<SystemAlertUI>().SetSystemAlert(_NoticeText, _AlertText);		

    // CheckPrice runs when the alert's static DoneMethod event is raised, which is how the
    // purchase waits for the player's confirmation.
    SystemAlertUI.DoneMethod += CheckPrice;
	}
  
  void CheckPrice ()	{
    // A nonzero coin price is charged in coins; otherwise the cash price is charged. If the
    // deduction fails, nothing is bought.
    if(_CoinPrice != 0)	{
      if(UserMgr.Singleton.SubCoin(_CoinPrice) == false)	{
        return;
      }
      
      BuySkin();
    }
    else	{
      if(UserMgr.Singleton.SubCash(_CashPrice) == false)	{
        return;
      }
      
      BuySkin();
    }
  }
  
  void	BuySkin()	{    
    CharData _CharData = MyUtil.GetCurrentCharData();
    // Only the owned list grows and the current skin index stays the same. ShowButton then finds
    // the new code in that list and shows Equip, so the bought skin still needs an Equip tap.
    _CharData._Skin.Add(_SkinCode);
    
    
    GameObject _SkinUI = GetComponentInParent<SkinUI>().gameObject;    
    
    _SkinUI.SetActive(false);
    _SkinUI.SetActive(true);
    
    ShowButton();
    MyUtil.ShowAlertWithLocalizeKey("Buy_Skin_01");
	MyUtil.ReloadCharStat();
	
	MyUtil.GetMainUI().GetComponentInChildren<MyCharUI>().ReloadMyCharUI();
  }
  
  void ShowSkinInfo()	{
    
    _CharSprite.spriteName = _SkinCode;
    
    float _Duration = _CharSprite.GetComponent<TweenPosition>().duration;
    // The tween duration is scaled by a random factor between 0.7 and 1.0, so a 2 s tween becomes
    // 1.4 to 2 s. This means neighbouring slots do not move in step.
    _Duration = _Duration * UnityEngine.Random.Range(0.7f, 1.0f);
    
    _CharSprite.GetComponent<TweenPosition>().duration = _Duration;
    _SkinNameLabel.text = MyUtil.GetLocalizeTextWithKey(_SkinDB._Name);
  }
  
  void	SetSkinPassive()	{
    _SkinPassive = MyUtil.GetSkinPassive(_SkinCode);
  }
  
  void	ShowSkinPassiveInfo()	{
    // Only the first positive passive in this order is shown; a later nonzero bonus stays hidden
    // when an earlier one is set. Rates and percentages use one decimal, flat values use group
    // separators. If none is positive, the labels keep whatever they held before.
    if(_SkinPassive._IncMaxHP > 0)	{
      string _BuffName = "최대 HP 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._IncMaxHP.ToString("n0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._IncATK > 0)	{
      string _BuffName = "공격력 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._IncATK.ToString("n0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._IncDEF > 0)	{
      string _BuffName = "방어력 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._IncDEF.ToString("n0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._ATKSpeed > 0)	{
      string _BuffName = "공격 속도";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._ATKSpeed.ToString("0.0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._IncMoveSpeed > 0)	{
      string _BuffName = "이동 속도 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._IncMoveSpeed.ToString("0.0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._CRI > 0)	{
      string _BuffName = "치명타 확률";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._CRI.ToString("0.0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._IncCRIDamage > 0)	{
      string _BuffName = "치명타 대미지 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._IncCRIDamage.ToString("0.0") + "%";
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._IncCoin > 0)	{
      string _BuffName = "골드 획득 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._IncCoin.ToString("0.0") + "%";
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._BossAddDamage > 0)	{
      string _BuffName = "보스 추가 대미지";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._BossAddDamage.ToString("n0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._DecBulletDamage > 0)	{
      string _BuffName = "탄막 대미지 감소";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._DecBulletDamage.ToString("0.0") + "%";
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._DoubleDamage > 0)	{
      string _BuffName = "추가 대미지";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._DoubleDamage.ToString("n0");
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._Penetration > 0)	{
      string _BuffName = "적 방어력 관통";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._Penetration.ToString("0.0") + "%";
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._Miss > 0)	{
      string _BuffName = "회피 확률 증가";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = _SkinPassive._Miss.ToString("0.0") + "%";
      _NoBuffLabel.text = string.Empty;
    }
    else if(_SkinPassive._IncSkillLv > 0)	{
      string _BuffName = "추가 스킬 레벨";
      _BuffNameLabel.text = MyUtil.GetLocalizeTextWithKey(_BuffName);
      _BuffValueLabel.text = "Lv." + _SkinPassive._IncSkillLv.ToString();
      _NoBuffLabel.text = string.Empty;
    }
  }  

}
