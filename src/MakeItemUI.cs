/*
 * Runs the blacksmith's item-making screen: progress toward the stones that the current recipe in
 * UserMgr's make data needs, its coin cost, a preview of the result and the blacksmith's stamina.
 * TouchMakeItemBtn spends coins and stones, builds the result item and starts ShowEffectUI. After
 * a short effect, ShowEffectUI either adds the item through ShowResultUI or shows a failure, then
 * lowers stamina and replaces the recipe with a new one. Paid resets of the recipe or of stamina
 * save the user data, then rebuild the screen by creating a new MakeItemUI and destroying this
 * one.
 */
using UnityEngine;
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MakeItemUI : MyClass{
	public GameObject	_ResetBtnObj;

	public UILabel		_MakeCostLabel;

	public UILabel		_ResetCostLabel;
	
	ObscuredInt			_ResetCost;

	public UIProgressBar		_CompleteCostProgress;
	public UILabel				_CompleteCostLabel;

	DateTime			_EndTime;
	
	public GameObject	_EffectUI;

	ItemData			_ResultItemData;
	int					_ResultUniqueID;
	
	public GameObject	_BeforehandUI;

	public UILabel		_CurrentBPLabel;
	
	/// <summary>
	/// Item code of the stone counted toward MaxBP; Start reads its inventory count once into
	/// _BPStoneCount.
	/// </summary>
	string				_BPStoneCode = "Item_000020";
	
	public GameObject	_ResetMakeBtn;

	public GameObject	_StaminaBtn;

	public UIProgressBar		_StaminaProgress;
	public UILabel				_StaminaLabel;

	public GameObject	_ResetStaminaUI;

	public GameObject	_FailUI;

	public GameObject	_NoStaminiaEffect;
	
	ObscuredInt			_BPStoneCount;

	void Awake () {
		transform.FindChild("UI").gameObject.SetActive(false);
	}
	
	public void ShowNOItemInfo () {
		MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoMakeItemInfo_01");
	}
	
	void Start () {
		// The recipe reset button stays dimmed and disabled until a first item has been made,
		// which TouchMakeItemBtn records in the FirstMake preference.
		if ( PlayerPrefs.GetInt("FirstMake") == 0 ){
			_ResetMakeBtn.GetComponent<UISprite>().alpha = 0.3f;				
			_ResetMakeBtn.GetComponent<UIButton>().enabled = false;				
		}
		
		transform.FindChild("UI").gameObject.SetActive(true);
		
		_BPStoneCount = (ObscuredInt) MyUtil.GetItemCountFromInventory(_BPStoneCode);
		
		ShowResetCostLabel();
		
		// ToString("00") pads the number, giving BlackSmithText_01 through BlackSmithText_04.
		string BlackSmithText = "BlackSmithText_" + (UnityEngine.Random.Range(0, 4)+1).ToString("00");
		BlackSmithUI.Singleton.NpcTalkStart( BlackSmithText );
		
		ShowMakeItemInfo();
		
		ShowBeforehandItem();
		
		ShowStaminaResetBtn();
		
		ShowStaminaInfo();
	}
	
	#region Twitter
	public void TouchSendTwitter(){
		StartCoroutine( "SendTwitter" );
	}
	
	IEnumerator SendTwitter () {
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width 		= Screen.width;
		int height 		= Screen.height;
		Texture2D tex 	= new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		// The tweet text names the item in _ResultItemData, the last one built by
		// TouchMakeItemBtn.
		string	_Text = MyUtil.GetLocalizeTextWithKey("Twitter_01", MyUtil.GetItemName(_ResultItemData._ItemCode) );

		UM_ShareUtility.TwitterShare( _Text, tex );
		
		// The screenshot texture is destroyed as soon as the share call returns, so it is not kept
		// in memory.
		Destroy( tex );
	}

	#endregion

	/// <summary>
	/// With stamina left it dims and disables the paid stamina reset button; at zero it leaves the
	/// button as it is and shows the NoStamina_02 alert and the no-stamina effect.
	/// </summary>
	void ShowStaminaResetBtn () {
		int		Stamina		= UserMgr.Singleton._MyBlackSmith._Stamina;
		
		if ( Stamina > 0 ){
			_StaminaBtn.GetComponent<UISprite>().alpha = 0.3f;
			_StaminaBtn.GetComponent<UIButton>().enabled = false;
		}
		else {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoStamina_02");
			_NoStaminiaEffect.SetActive(true);
		}
	}

	public void ShowResetStaminaUI () {
		// The blacksmith table is keyed by level, so level 3 reads BlackSmith_Lv3.
		// TouchResetStamina and ShowStaminaInfo build the same key.
		string		_LevelDB	= "BlackSmith_Lv" + UserMgr.Singleton._MyBlackSmith._Level;
		int			Cost		= G2U._BlackSmith_DB.GetRow( _LevelDB )._Reset_Stamina_Cost;
		
		_ResetStaminaUI.SetActive(true);
		_ResetStaminaUI.transform.FindChild("UI/Cost").GetComponent<UILabel>().text = Cost.ToString("n0");
	}
	
	public void TouchResetStamina () {
		string		_LevelDB	= "BlackSmith_Lv" + UserMgr.Singleton._MyBlackSmith._Level;
		int			Cost		= G2U._BlackSmith_DB.GetRow( _LevelDB )._Reset_Stamina_Cost;
		
		// When SubCash returns false the refill stops here. Otherwise stamina is set to the value
		// from GetBlackSmithStamina and saved.
		if ( !UserMgr.Singleton.SubCash(Cost) ) return;
		
		UserMgr.Singleton._MyBlackSmith._Stamina	= MyUtil.GetBlackSmithStamina();
		UserMgr.Singleton.SaveUserData();
		
		MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "ResetStamina_01");

		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_03", MyUtil.GetMainUI());
		
		// A new MakeItemUI is created and this one destroyed, so Start runs again and the stamina
		// button and bar show the refill.
		SimpleScript.MakeObjectWithParent( "UI/BlackSmith/MakeItemUI", MyUtil.GetMainUI());
		Destroy( gameObject );
	}

	void ShowStaminaInfo () {
		string		_LevelDB	= "BlackSmith_Lv" + UserMgr.Singleton._MyBlackSmith._Level;
		int			MaxStamina	= G2U._BlackSmith_DB.GetRow( _LevelDB )._Stamina;
		
		// Current stamina over the level's maximum: 3 of 5 gives 0.6, shown as 60%.
		float		Percent		= (int) UserMgr.Singleton._MyBlackSmith._Stamina / (float) MaxStamina;
		
		_StaminaProgress.value	= Percent;
		_StaminaLabel.text		= (Percent*100).ToString("0") + "%";
	}
	
	public void ShowBookUI () {
		SimpleScript.MakeObjectWithParent( "UI/Lobby/EquipmentBookUI", MyUtil.GetMainUI());
	}
	
	void ShowResetCostLabel () {
		// 제작 UI를 초기화 하는 Cost 
		_ResetCost		= (ObscuredInt)( (UserMgr.Singleton._MyBlackSmith._ResetMakeItemDataCount + UserMgr.Singleton._MyBlackSmith._Level) * 100 );
		// The reset cost is (reset count + blacksmith level) × 100, so a count of 2 at level 3
		// costs 500.
		_ResetCostLabel.text = _ResetCost.ToString("n0");
	}
	
	public void ResetMakeItemList () {
		// The cost is paid before anything changes; when SubCoin fails, the recipe stays as it is.
		if ( !UserMgr.Singleton.SubCoin(_ResetCost) ) return;

		UserMgr.Singleton._MyBlackSmith._ResetMakeItemDataCount++;
		// After the increment the count is capped at 10, so the reset cost stops growing at (10 +
		// level) × 100.
		UserMgr.Singleton._MyBlackSmith._ResetMakeItemDataCount = (ObscuredInt)(Math.Min(UserMgr.Singleton._MyBlackSmith._ResetMakeItemDataCount, 10));
		ShowResetCostLabel();
		ResetData();
		// ReloadUI replaces this screen with a new one that reads the new recipe in its own Start.
		ReloadUI();
		
		MyAudioMgr.instance.PlaySound("BlackSmith_GetExp_01");
	}
	
	public void ShowEquipmentItemList () {
		if ( UserMgr.Singleton._MyBlackSmith._Level >= MyUtil.GetBlackSmithMaxLv() ){
			// 대장장이 레벨을 올려야만 더 높은 레벨의 장비를 제작할 수 있습니다.
			MyUtil.ShowAlertWithLocalizeKey( AlertType.Normal, "BlackSmithLevelUp_02" );
			return;
		}
		
		SimpleScript.MakeObjectWithParent( "UI/BlackSmith/BlackSmithEquipmentListUI", MyUtil.GetMainUI());
	}
	
	public void TouchMakeItemBtn () {
		int		InventoryCount		= UserMgr.Singleton._Inventory.Count;
		int		MaxInventoryCount	= UserMgr.Singleton._CurrentInventorySlotCount;

		// Making is refused when the inventory already holds as many entries as there are slots.
		if ( InventoryCount >= MaxInventoryCount ){
			// 장비제작 불가 : 인벤토리의 용량이 부족합니다.
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_07");
			return;
		}
		
		int		MaxBP		= UserMgr.Singleton._MakeItemData._MaxBP;
		// The stone count read in Start must reach MaxBP, and exactly MaxBP stones are then
		// removed, so 12 stones against a MaxBP of 10 leaves 2.
		if ( (int)_BPStoneCount >= MaxBP ){
			int		Cost	= UserMgr.Singleton._MakeItemData._Cost;
			
			// Coins are taken before the stones are removed; if SubCoin fails, neither is spent.
			if ( !UserMgr.Singleton.SubCoin(Cost) ) return;
			
			UserMgr.Singleton.RemoveItem( _BPStoneCode, MaxBP);
		
			float		FinalPassive	= MyUtil.GetMakeItemNormalRange();
		
			_ResultItemData		= MyUtil.MakeNewItemData( UserMgr.Singleton._MakeItemData._ResultItemCode, FinalPassive );
			// The new item gets a passive value from GetMakeItemNormalRange, and its buff point is
			// set to the configured maximum.
			_ResultItemData._BuffPoint	= MyUtil.GetConfigDB()._MaxBuffCount;
		
			// Results at level 2 and up show effect variant A; lower levels show variant B.
			if ( _ResultItemData._Level >=2 ){
				_EffectUI.transform.FindChild("UI/Item/A").gameObject.SetActive(true);
				_EffectUI.transform.FindChild("UI/Item/B").gameObject.SetActive(false);
			}
			else {
				_EffectUI.transform.FindChild("UI/Item/A").gameObject.SetActive(false);
				_EffectUI.transform.FindChild("UI/Item/B").gameObject.SetActive(true);
			}
		
			StartCoroutine( "ShowEffectUI" );
		
			if ( PlayerPrefs.GetInt("FirstMake") == 0 ){
				PlayerPrefs.SetInt("FirstMake", 1);
			}
		}
		else {
			MyUtil.ShowAlertWithLocalizeKey( AlertType.Red, "제작 재료가 부족합니다");
		}
	}
	
	void ShowBeforehandItem () {
		// A secret recipe shows only the Secret mark and text. Otherwise a preview icon and name
		// are built from a fresh item with the result code.
		if ( UserMgr.Singleton._MakeItemData._Secret ){
			// 비밀입니다
			_BeforehandUI.transform.FindChild("Secret").gameObject.SetActive(true);	
			_BeforehandUI.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetLocalizeTextWithKey("Secret_01");	
		}
		else {	
			string		ItemCode		= UserMgr.Singleton._MakeItemData._ResultItemCode;
			
			ItemData	_TempItemData	= MyUtil.MakeNewItemData( ItemCode );
			
			GameObject	ItemObj			= SimpleScript.MakeObjectWithParent( "Item/ItemIcon", _BeforehandUI.transform.FindChild("ItemPos").gameObject);
			
			ItemIcon	_ItemIcon		= ItemObj.GetComponent<ItemIcon>();
			_ItemIcon.SetItemIconWithItemData( MyItemIconType.Sprite, _TempItemData );
			_ItemIcon.HideUnique();
			_ItemIcon.HideItemBackGround();
			_ItemIcon.HideAdditivePassiveIcon();
			
			_BeforehandUI.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetItemName(_TempItemData);
		}
	}

	IEnumerator ShowEffectUI () {
		GameObject		_ResultUI		= _EffectUI.transform.FindChild("ResultUI").gameObject;
		
		_ResultUI.SetActive(false);
		
		_EffectUI.SetActive(true);
		
		// The outcome is decided only after the three-second effect.
		yield return new WaitForSeconds(3.0f);
		
		int			_Stamina			= UserMgr.Singleton._MyBlackSmith._Stamina;
		
		// With stamina left, the item is always made. At zero stamina it is made only when
		// CheckProbability passes with the level's Make_Probability; otherwise the fail UI shows
		// and nothing is added.
		if ( _Stamina == 0 ){
			string		_LevelDB		= "BlackSmith_Lv" + UserMgr.Singleton._MyBlackSmith._Level;
			float		_Probability	= G2U._BlackSmith_DB.GetRow( _LevelDB )._Make_Probability;
			
			if ( SimpleScript.CheckProbability(_Probability) ){
				ShowResultUI();
			}
			else {
				_FailUI.SetActive(true);
				MyAudioMgr.instance.PlaySound("Fail_01");
			}
		}
		else {
			ShowResultUI();
		}
		
		// Stamina drops by one on every attempt, made or failed, and is floored at 0, so attempts
		// at zero leave it at zero.
		UserMgr.Singleton._MyBlackSmith._Stamina--;
		
		if ( UserMgr.Singleton._MyBlackSmith._Stamina < 0 ){
			UserMgr.Singleton._MyBlackSmith._Stamina = 0;
		}
		
		// ResetData runs after the stamina change and after any item was added, so its save stores
		// both along with the next recipe.
		ResetData();
	}
	
	void ShowResultUI () {
		MyAudioMgr.instance.PlaySound("Tada_01");

		// The item enters the inventory here, and its unique ID is kept for NowEquipItem.
		_ResultUniqueID		= UserMgr.Singleton.GetUniqueIDAddItemToInventory( _ResultItemData, 1);
		
		GameObject		_ResultUI		= _EffectUI.transform.FindChild("ResultUI").gameObject;
		
		_ResultUI.SetActive(true);

		GameObject		_ResultItemDetailInfo	= SimpleScript.MakeObjectWithParent( "UI/Lobby/ItemDetailInfo", _ResultUI.transform.FindChild("DetailUI/DetailUIPos").gameObject);
		_ResultItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(_ResultItemData);
		
		MyItemType		ResultType		= _ResultItemData._ItemType;
		CharData		_MyCharData		= MyUtil.GetCurrentCharData();
		int				itemCount		= _MyCharData._Equip_Item.Count;
		ItemData		_EquipItemData	= null;
		
		// Only the first equipped item of the same type is used for comparison. When none is
		// found, the NoEquipItem part stays as it is and no second detail panel is built.
		for ( int i = 0; i<itemCount; ++i ){
			if ( _MyCharData._Equip_Item[i]._ItemType == ResultType ){
				_EquipItemData = MyUtil.GetItemDataWithUniqueID( _MyCharData._Equip_Item[i]._UniqueId );
				
				break;
			}
		}

		if ( _EquipItemData != null ){
			_ResultUI.transform.FindChild("NoEquipItem").gameObject.SetActive(false);
			
			GameObject		_EquipItemDetailInfo	= SimpleScript.MakeObjectWithParent( "UI/Lobby/ItemDetailInfo", _ResultUI.transform.FindChild("EquipDetailUI/DetailUIPos").gameObject);
			_EquipItemDetailInfo.GetComponent<ItemDetailInfo>().SetItemData(_EquipItemData);
		}
		
		// 무기도감에서 확인가능한 코드 삽입
		if ( !SimpleScript.FindList<ObscuredString>(UserMgr.Singleton._MyBlackSmith._MakeDoneEquipmentList, _ResultItemData._ItemCode) ) {
			// The code is added only when absent, so the list of made equipment holds no
			// duplicates.
			UserMgr.Singleton._MyBlackSmith._MakeDoneEquipmentList.Add( _ResultItemData._ItemCode );
		}
		
		ActionAlarm.Singleton.SetActionAlarm( ActionAlarmType.MakeEquipment, _ResultItemData._ItemCode );
		
		MyUtil.AddAchievementValue("Achievement_05");
		
		MyUtil.CheckQuestCode( MyQuestCode.Make_Item_01 );
	}
	
	public void NowEquipItem () {
		MyUtil.EquipItem( _ResultUniqueID );
		SimpleScript.MakeObjectWithParent( "Effect/LobbyScene/WhiteEffect_01", MyUtil.GetMainUI());
		MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "EquipItem_Alert_01");
		MyAudioMgr.instance.PlaySound("Equip_Item_01");
		DestroyUI();
	}
	
	public void DestroyUI () {
		Destroy( gameObject );	
	}
	
	public void ReOpenUI () {
		SimpleScript.MakeObjectWithParent( "UI/BlackSmith/MakeItemUI", MyUtil.GetMainUI() );
		Destroy( gameObject );
	}
	
	void ShowMakeItemInfo () {
		float		_MaxBP	= UserMgr.Singleton._MakeItemData._MaxBP;
	
		// MaxBP was read as a float so this is not integer division: 7 stones of 10 gives 0.7,
		// shown as 70%.
		_CompleteCostProgress.value = (int) _BPStoneCount / _MaxBP;
		_CompleteCostLabel.text = (_CompleteCostProgress.value * 100).ToString("n0") + "%";
		
		_CurrentBPLabel.text = string.Format( "({0} / {1})", _BPStoneCount.ToString( "n0" ), _MaxBP.ToString("n0" ) );
		
		_MakeCostLabel.text = UserMgr.Singleton._MakeItemData._Cost.ToString( "n0" );
	}
	
	void ResetData () {
		// The old make data is cleared and replaced with a new recipe from
		// GetNewMakeItemDataForBlackSmith, then saved, so the next screen shows the new recipe.
		UserMgr.Singleton._MakeItemData.Clear();
		UserMgr.Singleton._MakeItemData = MyUtil.GetNewMakeItemDataForBlackSmith();
		
		UserMgr.Singleton.SaveUserData();
	}

	public void ShowBlackSmithLvUpUI () {
		SimpleScript.MakeObjectWithParent( "UI/BlackSmith/BlackSmithLvUPInfo", MyUtil.GetMainUI() );
	}
	
	void ReloadUI () {
		// A MakeItemErr_01 object is created along with the new screen before this one is
		// destroyed.
		SimpleScript.MakeObjectWithParent( "UI/BlackSmith/MakeItemErr_01", BlackSmithUI.Singleton._MainUI );
		SimpleScript.MakeObjectWithParent( "UI/BlackSmith/MakeItemUI", BlackSmithUI.Singleton._MainUI );
		
		Destroy( gameObject );
	}
}
