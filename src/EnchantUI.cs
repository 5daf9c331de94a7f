/*
 * Runs the enchant screen for one inventory item. Awake builds the before and after detail panels.
 * SetItemData then refuses items already at the enchant cap, and otherwise computes the stone and
 * coin cost, the base success rate and the catalyst stock. Holding the catalyst up or down button
 * repeats a step every 0.2 s until release, which changes _UseCatalystCount and the shown rate.
 * EnchantStart checks stones and takes coin; then ShowEnchantEffect plays the effect, rolls for
 * success, updates the inventory, opens the success or fail popup and saves.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class EnchantUI : MonoBehaviour 
{
	public int _UniqueID; 
	private ItemData _ItemData; 
	public GameObject _BeforeSlot; 
	public GameObject _AfterSlot; 
	public MyItemType _EnChantType; 

	private ObscuredInt _CostCoin; 
	public UILabel _CostCoinLabel; 

	private ObscuredInt _CostStone; 
	public UILabel _CostStoneLabel; 
	public UILabel _CurrentStoneLabel; 
	private ObscuredInt _CurrentStoneCount;
	public UILabel _EnchantPercentLabel; 
	public ObscuredFloat _EnchantPercentValue; 
	public GameObject _EnchantEffectObj;

	public GameObject _EnchantSuccessUI;
	public GameObject _EnchantFailUI;
	public UISprite[] _StoneSprite; 

	private GameObject _UI;
	private GameObject _BeforeItemDetailUI; 
	private GameObject _AfterItemDetailUI; 

	/// <summary>
	/// Code of the enchant stone; its inventory count gates EnchantStart, and it is removed on both
	/// outcomes.
	/// </summary>
	private string _EnchantStoneCode = "Item_000031"; 
	
	private string _CatalystItemCode = "Item_000040"; 
	/// <summary>
	/// _MaxCatalystCount is the catalyst stock when the screen opened; _UseCatalystCount is how
	/// many the player has chosen, kept between 0 and that stock.
	/// </summary>
	private ObscuredInt _MaxCatalystCount;
	private ObscuredInt _UseCatalystCount;
	public UILabel _MaxCatalystCountLabel;
	public UILabel _CatalystCountLabel;
	public GameObject _CatalystSlot; 
	public UILabel _CatalystNameLabel; 
	public GameObject _CatalystEffect; 
	/// <summary>
	/// Percentage points each used catalyst adds to the success rate, taken from the catalyst's
	/// Etc_Value.
	/// </summary>
	private ObscuredFloat _CatalystValue; 
	private bool _IsEnchanting = false;

	void Awake() 
	{ 
		GameObject BeforeInfoParent = _BeforeSlot.transform.FindChild("DetailUIPos").gameObject; 
		_BeforeItemDetailUI = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo",BeforeInfoParent); 
		GameObject AfterInfoParent = _AfterSlot.transform.FindChild("DetailUIPos").gameObject; 
		_AfterItemDetailUI = SimpleScript.MakeObjectWithParent("UI/Lobby/ItemDetailInfo",AfterInfoParent); 
		_UI = transform.FindChild("UI").gameObject; 
	}

    public void SetItemData(ItemData MyItemData, int UniqueID)
    {
        _UniqueID = UniqueID;
        _ItemData = MyItemData;

        // At or above the cap the screen alerts and destroys itself at once, so none of the setup
        // below runs.
        if ((int)_ItemData._EnchantCount >= MyUtil.GetMaxEnchantCount())
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_12");
            Destroy(gameObject);
            return;
        }

        _EnChantType = _ItemData._ItemType;
        _BeforeItemDetailUI.GetComponent<ItemDetailInfo>().SetItemData(_ItemData);
        // The after panel shows the item as GetEnchantItemDataWithItemData returns it, one enchant
        // higher, with passives highlighted.
        _AfterItemDetailUI.GetComponent<ItemDetailInfo>().SetItemData(MyUtil.GetEnchantItemDataWithItemData(_ItemData));
        _AfterItemDetailUI.GetComponent<ItemDetailInfo>().SetHighLightPassive();
        ShowMaxCatalystCount();
        ShowCurrentStoneCount();

        // The cost is calculated on a fresh copy at the top of the stat range (the 1 is the
        // Range, not a count) that carries only the enchant count, so any per-instance data on
        // the real item does not change the price.
        ItemData tempItem = MyUtil.MakeNewItemData(_ItemData._ItemCode, 1);
        tempItem._EnchantCount = _ItemData._EnchantCount;

        SetCostStoneCount(tempItem);
        SetCoinCostLabel(tempItem);

        SetEnchantPercent();
        ShowEnchantPercent();
        SetCatalystInfo();
        ShowCatalystCount();
    }

    void ShowMaxCatalystCount()
    {
        // The label shows the whole catalyst stock, not the config's per-enchant limit that
        // CatalystUp checks.
        _MaxCatalystCountLabel.text = "(Max : " + MyUtil.GetItemCountFromInventory(_CatalystItemCode).ToString("n0") + ")";
    }

    public void TouchEndCatalystBtn()
    {
        // StopCoroutine with a string stops only coroutines started with that same string, which
        // is why TouchStartCatalystBtn starts them by name.
        StopCoroutine("AutoCatalystUP");
        StopCoroutine("AutoCatalystDown");
        ShowCatalystCount();
        ShowEnchantPercent();
    }

    public void TouchStartCatalystBtn(GameObject sender)
    {
        // Only a sender named UP increases the count; any other sender decreases it.
        if (sender.name.Equals("UP"))
        {
            StartCoroutine("AutoCatalystUP");
        }
        else
        {
            StartCoroutine("AutoCatalystDown");
        }
    }

    IEnumerator AutoCatalystUP()
    {
        while (true)
        {
            CatalystUp();
            yield return new WaitForSeconds(0.2f);
        }
    }

    void CatalystUp()
    {
        // Two limits apply: the config maximum and the stock. With 4 catalysts in stock, the step
        // from 3 to 4 shows No_Catalyst_02 and returns before the label update, and the release
        // handler then refreshes the label. With no stock, the count goes to 1, is clamped back to
        // 0, and the same alert shows.
        int maxPossiblecatalystCount = MyUtil.GetConfigDB()._MaxUseCatalystCount;

        if ((int)_UseCatalystCount >= maxPossiblecatalystCount)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "No_Catalyst_01");
            return;
        }

        _UseCatalystCount++;
        _UseCatalystCount = Mathf.Min((int)_UseCatalystCount, (int)_MaxCatalystCount);

        if ((int)_UseCatalystCount == (int)_MaxCatalystCount)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "No_Catalyst_02");
            return;
        }

        ShowCatalystCount();
        ShowEnchantPercent();

        // Turning the effect off and then on restarts it for every step.
        _CatalystEffect.SetActive(false);
        _CatalystEffect.SetActive(true);
        MyAudioMgr.instance.PlaySound("Potal_01");
    }

    void CatalystDown()
    {
        _UseCatalystCount--;
        _UseCatalystCount = Mathf.Min((int)_UseCatalystCount, (int)_MaxCatalystCount);
        // Clamping at 0 means that holding the down button at 0 leaves the count at 0.
        _UseCatalystCount = Mathf.Max((int)_UseCatalystCount, 0);

        if ((int)_UseCatalystCount >= 0)
        {
            ShowCatalystCount();
            ShowEnchantPercent();
            _CatalystEffect.SetActive(false);
            _CatalystEffect.SetActive(true);
        }

    }


    IEnumerator AutoCatalystDown()
    {
        while (true)
        {
            CatalystDown();
            yield return new WaitForSeconds(0.2f);
        }
    }

    void SetCatalystInfo()
    {
        _CatalystValue = G2U._Item_DB.GetRow(_CatalystItemCode)._Etc_Value;
        _MaxCatalystCount = MyUtil.GetItemCountFromInventory(_CatalystItemCode);
        _CatalystNameLabel.text = MyUtil.GetItemName(_CatalystItemCode);

        GameObject obj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _CatalystSlot);
        obj.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, _CatalystItemCode);
    }

    void ShowCatalystCount()
    {
        _CatalystCountLabel.text = _UseCatalystCount.ToString("n0");
    }

	public void EnchantStart() 
	{
		if (_IsEnchanting) 
		{ 
			return; 
		}

		// A stone cost of 0 is refused with Err_02 before the stock is compared.
		if ((int)_CostStone == 0) 
		{ 
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_02");
			return; 
		}

		if ((int)_CurrentStoneCount < (int)_CostStone) 
		{ 
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_03");
			return; 
		}

		// Coin is requested only after both stone checks pass; if SubCoin returns false the start
		// ends here, before any stones are removed.
		if( ! UserMgr.Singleton.SubCoin( (int)_CostCoin )) 
		{ 
			return; 
		}

		// This is set before the coroutine starts, so further taps during the 1.5 s effect return
		// early.
		_IsEnchanting = true;
		StartCoroutine("ShowEnchantEffect"); 
	}

	void SetEnchantPercent() 
	{ 
		// The base rate is indexed by the current enchant count; an item at +2 reads entry 2.
		_EnchantPercentValue = G2U._Config_DB.GetRow(UserMgr._ConfigCode)._Enchant_Success_Probability[(int)_ItemData._EnchantCount]; 
	}

	float ShowEnchantPercent() 
	{ 
		 
		// Shown rate = base + used catalysts × per-catalyst value, clamped to 0–100. For example,
		// base 40 with 3 catalysts at 5 each gives "55.0%".
		ObscuredFloat CatalystValue = (int)_UseCatalystCount * (float)_CatalystValue; 
		ObscuredFloat SumValue = _EnchantPercentValue + CatalystValue; 
		SumValue = Mathf.Min(SumValue,100); 
		SumValue = Mathf.Max(SumValue,0); 
		_EnchantPercentLabel.text = SumValue.ToString("0.0") + "%"; 
		return SumValue; 
	}

	IEnumerator ShowEnchantEffect() 
	{
		MyAudioMgr.instance.PlaySound("Lightning");
		_EnchantEffectObj.SetActive(true); 
		TweenAlpha _TA = _EnchantEffectObj.GetComponentInChildren<TweenAlpha>(); 
		_TA.ResetToBeginning(); 
		_TA.PlayForward(); 

		yield return new WaitForSeconds(1.5f); 
		_EnchantEffectObj.SetActive(false); 

		// The rate for the roll is rebuilt here from the table and the catalyst count; the clamped
		// value from ShowEnchantPercent is only displayed.
		ObscuredFloat _GetPercentValue = G2U._Config_DB.GetRow(UserMgr._ConfigCode)._Enchant_Success_Probability[(int)_ItemData._EnchantCount]; 
		ObscuredFloat _AddPercent = ((int)_UseCatalystCount * (float)_CatalystValue); 
		_GetPercentValue = _GetPercentValue + _AddPercent; 

		// Hides the UI child found in Awake before a result popup opens.
		_UI.SetActive(false); 

		if ( SimpleScript.CheckProbability( _GetPercentValue ) ) 
		{
			ItemData newItemData = MyUtil.GetEnchantItemDataWithItemData(_ItemData);
			_EnchantSuccessUI.SetActive(true); 
			_EnchantSuccessUI.GetComponent<EnchantSuccessUI>().SetItemData(newItemData); 
			// Catalysts are spent only on success; stones are spent either way.
			MyUtil.OverwriteInventoryItem( _UniqueID, newItemData);
			UserMgr.Singleton.RemoveItem(_EnchantStoneCode,(int)_CostStone); 
			UserMgr.Singleton.RemoveItem(_CatalystItemCode,(int)_UseCatalystCount); 
			// The enchant list (the EquipmentListUI of UI/BlackSmith/EnchantUI) is destroyed and
			// made anew so it lists the enchanted item.
			Destroy(BlackSmithUI.Singleton._MainUI.GetComponentInChildren<EquipmentListUI>().gameObject); 
			SimpleScript.MakeObjectWithParent("UI/BlackSmith/EnchantUI",BlackSmithUI.Singleton._MainUI); 
			MyUtil.ReloadCharStat();
			MyUtil.AddAchievementValue("Achievement_03"); // 장비 강화 성공 
			MyAudioMgr.instance.PlaySound("Tada_01");
		}
		else
		{ 
			UserMgr.Singleton.RemoveItem(_EnchantStoneCode,(int)_CostStone); 
			_EnchantFailUI.SetActive(true); 
			_EnchantFailUI.GetComponent<EnchantFailUI>().SetItemData(_ItemData); 
			MyAudioMgr.instance.PlaySound("Fail_01");
		}

		// The data is saved on both outcomes, and _IsEnchanting is cleared only after the save, so
		// a new start waits for the whole sequence.
		UserMgr.Singleton.SaveUserData(); 
		_IsEnchanting = false;
	}

	
	void SetCostStoneCount(ItemData ItemData) 
	{ 
		int Grade = (int)ItemData._Level; 
		// Stone cost = enchant count × 2 + the config grade entry at level minus one; for example,
		// +3 at level 2 costs 6 plus entry 1.
		_CostStone = ((int)ItemData._EnchantCount * 2 + MyUtil.GetConfigDB()._Enchant_Lv_Grade[Grade-1]);  
		_CostStoneLabel.text = _CostStone.ToString("n0"); 
	}

	void SetCoinCostLabel( ItemData MyItemData ) 
	{
		float _Point = MyUtil.GetUniquePointWithItemData(MyItemData);
		_Point = Mathf.Max(_Point,1f); 
		// Coin cost = coin table[enchant count] × max(unique point, 1) / 3 × level table[level −
		// 1]. For example, 1000 × 4.5 / 3 × 2 = 3000.
		_CostCoin = SimpleScript.ConvertInt( MyUtil.GetConfigDB()._Enchant_Coin_Cost[(int)_ItemData._EnchantCount] * _Point / 3 * MyUtil.GetConfigDB()._Enchant_Coin_EquipmentLv_Cost[(int)_ItemData._Level-1] ); 
		// Integer division rounds down to a multiple of 100; 3456 becomes 3400.
		_CostCoin = ((int)_CostCoin /100) * 100; 
		_CostCoinLabel.text = _CostCoin.ToString("n0"); 
	}

	void ShowCurrentStoneCount() 
	{ 
		for(int i = 0; i < _StoneSprite.Length; i++) 
		{
			string spriteName = G2U._Item_DB.GetRow(_EnchantStoneCode)._Name_SpriteName; 
			_StoneSprite[i].spriteName = spriteName; 
		}

		InventoryData _InvenItem = null; 

		// Only the first inventory entry with the stone code is read; without one, the count is 0.
		for(int i = 0; i < UserMgr.Singleton._Inventory.Count; i++) 
		{ 
			if(UserMgr.Singleton._Inventory[i]._ItemData._ItemCode == _EnchantStoneCode)
			{ 
				_InvenItem = UserMgr.Singleton._Inventory[i]; 
				break; 
			}
		}

		if(_InvenItem != null) 
		{
			_CurrentStoneLabel.text = _InvenItem._Count.ToString("n0"); 
			_CurrentStoneCount = _InvenItem._Count; 
		}
		else
		{ 
			_CurrentStoneLabel.text = "0"; 
			_CurrentStoneCount = 0; 
		} 
	}

	public void DestroyUI() 
	{	
		Destroy(gameObject); 
	}
}
