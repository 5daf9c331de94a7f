/*
 * Lets the player view and change the HP potions and skill items equipped on one character before
 * entering a stage, then opens the next screen for the chosen stage mode. Start resolves the
 * character index, shows the entry button for _StageMode and redraws both slot grids, so the index
 * and mode must be set before Start runs, as TouchChangeCharBtn does on a fresh copy. Equipped
 * lists live in UserMgr.Singleton's character list; slot taps and auto-equip change those lists,
 * and the grids are then rebuilt from them. Each start action first checks for equipped potions
 * and, when there are none, shows an alert whose done handler continues the same route.
 */
using UnityEngine;

public class EquipPotionUI : MonoBehaviour 
{
	/// <summary>
	/// -1 means unset, and Start replaces it with the user's current character; any other value set
	/// earlier through SetCharIndex is kept.
	/// </summary>
	public int _CharIndex = -1;

	/// <summary>
	/// Selects the entry button in ShowEnterBtn; any mode other than Adventure, Dungeon or League
	/// falls through to the delivery button.
	/// </summary>
	public StageMode _StageMode;

	public GameObject _ItemListUI;

	public GameObject _HpPotionGrid;
	public GameObject _HpPotionEffect;
	public GameObject _SkillPotionGrid;
	public GameObject _SkillPotionShadow;
	public GameObject _SkillPotionEffect;

	public GameObject _AdventureEnter;

	public GameObject _DeliveryEnter;

	public GameObject _DungeonEnter;

	public GameObject _LeagueEnter;

	public GameObject _ChangeCharUI;

	void Start()
	{
		if(_CharIndex == -1)
		{
			_CharIndex = (int)UserMgr.Singleton._CurrentCharIndex;
		}

		ShowEnterBtn();
		ShowEquipHpPotion();
		ShowEquipSkillPotion();
	}

	public int GetCharIndex()
	{
		return _CharIndex;
	}

	public void SetCharIndex(int Index)
	{
		_CharIndex = Index;
	}

	public void ShowShop()
	{
		// Destroy takes effect at the end of the frame, so the shop is still created on the next
		// line.
		Destroy(this.gameObject);
		SimpleScript.MakeObjectWithParent("UI/Lobby/Shop/PotionShopUI", MyUtil.GetMainUI() );
	}

	void HideNpc()
	{
		// Called only in dungeon mode, where the character preview from MakePlayer is shown
		// instead.
		transform.FindChild("UI/Npc").gameObject.SetActive(false);
	}

	public void SetStageMode(StageMode StageMode)
	{
		_StageMode = StageMode;
	}

	/// <summary>
	/// A sender named "L" steps back and any other name steps forward; at either end the index is
	/// clamped, an alert is shown and no new panel is made. Example: with 3 characters at index 2,
	/// forward gives 3, which is clamped back to 2 with alert EquipPotion_02.
	/// </summary>
	public void TouchChangeCharBtn(GameObject sender)
	{
		if(sender.name.Equals("L"))
		{
			_CharIndex--;
			if(_CharIndex < 0)
			{
				_CharIndex = 0;
				MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "EquipPotion_01");
				return;
			}
		}
		else
		{
			_CharIndex++;
			if(_CharIndex >= UserMgr.Singleton._CharList.Count)
			{
				_CharIndex = UserMgr.Singleton._CharList.Count-1;
				MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "EquipPotion_02");
				return;
			}
		}

		// The panel is rebuilt rather than refreshed in place, so the copy's Start redraws the
		// preview and both grids for the new index.
		GameObject Obj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/EquipPotionUI", MyUtil.GetMainUI() );
		// Disabling the open animation and black fade keeps the swap from replaying the panel's
		// entrance.
		Obj.transform.FindChild("UI").GetComponent<Animator>().enabled = false;
		Obj.transform.FindChild("Black").GetComponent<TweenAlpha>().enabled = false;

		EquipPotionUI EquipPotionUI = Obj.GetComponent<EquipPotionUI>();
		// Dungeon is the only mode in which ShowEnterBtn activates _ChangeCharUI.
		EquipPotionUI.SetStageMode( StageMode.Dungeon );
		EquipPotionUI.SetCharIndex(_CharIndex);
		
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Spawns the character's prefab under Player/Target as a still sprite with attacks stopped,
	/// rotated -90 on X and placed at the target's origin.
	/// </summary>
	void MakePlayer()
	{
		CharData Char = UserMgr.Singleton._CharList[_CharIndex];
		string CharCode = Char.GetCharCode();
		GameObject Obj = SimpleScript.MakeObjectWithParent("Character/MyChar/" + CharCode, _ChangeCharUI.transform.FindChild("Player/Target").gameObject );
		Player Player = Obj.GetComponent<Player>();
		Player.SetCharDataWithCharType(Char, MyCharType.Player);
		Player.SetJustSprite();
		Player._AtkStop = true;
		Obj.transform.localEulerAngles = new Vector3(-90,0,0);
		Obj.transform.localPosition = Vector3.zero;
	}

	void ShowEnterBtn()
	{
		if(_StageMode == StageMode.Adventure)
		{
			_AdventureEnter.SetActive(true);
		}
		else if(_StageMode == StageMode.Dungeon)
		{
			_DungeonEnter.SetActive(true);
			HideNpc();
			_ChangeCharUI.SetActive(true);
			MakePlayer();
		}
		else if(_StageMode == StageMode.League)
		{
			_LeagueEnter.SetActive(true);
		}
		else
		{
			_DeliveryEnter.SetActive(true);
		}
	}

	public void DeliveryStart()
	{
		// 포션 체크
		if(UserMgr.Singleton._CharList[_CharIndex]._Equip_Potion.Count == 0)
		{
			GameObject SystemAlert_UI = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI", MyUtil.GetMainUI() );
            string Title = MyUtil.GetLocalizeTextWithKey("System Massage");
            string Message = MyUtil.GetLocalizeTextWithKey("NoPotion_Alert_01");
            SystemAlert_UI.GetComponent<SystemAlertUI>().SetSystemAlert(Title, Message);
			SystemAlertUI.DoneMethod += new SystemAlertUI.SystemAlertEventHandler(GotoDelivery);
			return;
		}
		
		GotoDelivery();
	}

	public void ShowLeagueBattleMenuUI()
	{
		SimpleScript.MakeObjectWithParent("UI/League/LeagueBattleMenuUI", MyUtil.GetMainUI() );
		Destroy(this.gameObject);
	}

	public void ShowDungeonFloorUI()
	{
		// 포션 체크
		if(UserMgr.Singleton._CharList[_CharIndex]._Equip_Potion.Count == 0)
		{
			GameObject SystemAlert_UI = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI", MyUtil.GetMainUI() );
            string Title = MyUtil.GetLocalizeTextWithKey("System Massage");
            string Message = MyUtil.GetLocalizeTextWithKey("NoPotion_Alert_01");
            SystemAlert_UI.GetComponent<SystemAlertUI>().SetSystemAlert(Title, Message);
			SystemAlertUI.DoneMethod += new SystemAlertUI.SystemAlertEventHandler(ShowDungeonList);
			return;
		}
		
		ShowDungeonList();
	}

	void ShowDungeonList()
	{
		SimpleScript.MakeObjectWithParent("UI/Dungeon/DungeonFloorUI", MyUtil.GetMainUI() );
		Destroy(this.gameObject);
	}


	/// <summary>
	/// Refills HP through UserMgr before loading the NextMap scene; this panel is not destroyed
	/// here.
	/// </summary>
	void GotoDelivery()
	{
		UserMgr.Singleton.FullChargeHp();
		SimpleScript.LoadScene("NextMap");
	}

	void ShowStageList()
	{
		// Parents the stage list to LobbyMainUI's main UI, unlike the other routes which use
		// MyUtil.GetMainUI.
		SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/StageListUI", LobbyMainUI.Singleton._MainUI );
		Destroy(this.gameObject);
	}

	public void StartStory()
	{
		// 포션 체크
		if(UserMgr.Singleton._CharList[_CharIndex]._Equip_Potion.Count == 0)
		{
			GameObject SystemAlert_UI = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI", MyUtil.GetMainUI() );
            string Title = MyUtil.GetLocalizeTextWithKey("System Massage");
            string Message = MyUtil.GetLocalizeTextWithKey("NoPotion_Alert_01");
            SystemAlert_UI.GetComponent<SystemAlertUI>().SetSystemAlert(Title, Message);
			SystemAlertUI.DoneMethod += new SystemAlertUI.SystemAlertEventHandler(ShowStageList);
			return;
		}
		
		ShowStageList();
	}

	/// <summary>
	/// An empty slot opens the item list; a filled slot returns its item to inventory and unequips
	/// it.
	/// </summary>
	public void TouchPotionSlot(GameObject sender)
	{
		if(sender.transform.childCount == 0)
		{
			ShowItemList(sender);
		}
		else
		{
			ItemIcon ItemIcon = sender.GetComponentInChildren<ItemIcon>();
			ItemData Data = UserMgr.Singleton.AddItemToInventory(ItemIcon._ItemData, 1);
			// A null result means the inventory had no room, so the item stays equipped and only
			// an alert is shown.
			if(Data == null)
			{
				MyUtil.ShowAlertWithLocalizeKey( AlertType.AutoHide, "NoInven_01"	);
				return;
			}
			else
			{	
				if(ItemIcon._ItemData._ItemType == MyItemType.HpPotion)
				{
					// The slot's sibling index equals the item's position in the equip list,
					// because ShowEquipHpPotion and ShowEquipSkillPotion fill slots in list order.
					MyUtil.UnEquipHpPotion(_CharIndex, sender.transform.GetSiblingIndex());
					ShowEquipHpPotion();	
				}
				else if(ItemIcon._ItemData._ItemType == MyItemType.Skill)
				{
					MyUtil.UnEquipSkill(_CharIndex, sender.transform.GetSiblingIndex());
					ShowEquipSkillPotion();	
				}
			}
		}
	}

	/// <summary>
	/// Auto-equips, redraws, then alerts NoItem_01 if the list is still empty or plays a sound
	/// otherwise; AutoEquipHpPotion does the same for potions.
	/// </summary>
	public void AutoEquipSkill()
	{
		MyUtil.AutoEquipSkill( _CharIndex );
		ShowEquipSkillPotion();

		if(UserMgr.Singleton._CharList[_CharIndex]._Equip_Skill.Count == 0)
		{
			MyUtil.ShowAlertWithLocalizeKey( AlertType.AutoHide, "NoItem_01"	);
		}
		else
		{
			MyAudioMgr.instance.PlaySound("Potal_01");
		}
	}

	public void AutoEquipHpPotion()
	{
		MyUtil.AutoEquipPotion( _CharIndex );
		ShowEquipHpPotion();

		if(UserMgr.Singleton._CharList[_CharIndex]._Equip_Potion.Count == 0)
		{
			MyUtil.ShowAlertWithLocalizeKey( AlertType.AutoHide, "NoItem_01"	);
		}
		else
		{
			MyAudioMgr.instance.PlaySound("Potal_01");
		}
	}

	void ShowItemList(GameObject sender)
	{
		// The slot object's name is read as the item type, so slot names must be strings
		// StringConvertItemType accepts.
		string StringItemType = sender.name;
		_ItemListUI.SetActive(true);

		MyItemType ItemType = MyUtil.StringConvertItemType(StringItemType);
		_ItemListUI.GetComponent<ItemListUI>().ShowItemList(ItemType);
	}

	/// <summary>
	/// Clears the first _MaxEquipHpPotionCount grid slots and hides every effect child, then places
	/// an icon and lights the effect for each equipped potion in order. The grid and effect objects
	/// need at least as many children as the equip list has entries.
	/// </summary>
	public void ShowEquipHpPotion()
	{
		for (int i = 0; i < MyUtil.GetConfigDB()._MaxEquipHpPotionCount; i++) 
		{
			NGUITools.DestroyChildren( _HpPotionGrid.transform.GetChild(i) );
		}
		
		for (int i = 0; i < _HpPotionEffect.transform.childCount ; i++) 
		{
			_HpPotionEffect.transform.GetChild(i).gameObject.SetActive(false);	
		}

		for (int i = 0, n = UserMgr.Singleton._CharList[_CharIndex]._Equip_Potion.Count; i < n; i++ ) 
		{
			GameObject Obj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _HpPotionGrid.transform.GetChild(i).gameObject );
			Obj.GetComponent<ItemIcon>().SetItemIconWithItemCode( MyItemIconType.Sprite, (string)UserMgr.Singleton._CharList[_CharIndex]._Equip_Potion[i] );
			_HpPotionEffect.transform.GetChild(i).gameObject.SetActive(true);		
		}

		MyAudioMgr.instance.PlaySound("Potal_01");
	}

	/// <summary>
	/// All grid, shadow and effect children are hidden and cleared using the grid's child count,
	/// then the first _SkillSlot grid and shadow children are shown again and icons placed for each
	/// equipped skill. Example: 4 grid children, _SkillSlot 2 and one skill equipped leave slots 0
	/// and 1 visible with shadows, with an icon and effect only on slot 0.
	/// </summary>
	public void ShowEquipSkillPotion()
	{
		int ChildCount = _SkillPotionGrid.transform.childCount;
		for (int i = 0; i < ChildCount; i++) 
		{
			Transform ChildGrid = _SkillPotionGrid.transform.GetChild(i);
			ChildGrid.gameObject.SetActive(false);
			NGUITools.DestroyChildren( ChildGrid );
		}

		for (int i = 0; i < ChildCount; i++) 
		{
			_SkillPotionShadow.transform.GetChild(i).gameObject.SetActive(false);			
		}

		for (int i = 0; i < ChildCount; i++)
		{
			_SkillPotionEffect.transform.GetChild(i).gameObject.SetActive(false);	
		}

		CharData Char = UserMgr.Singleton._CharList[_CharIndex];

		// 슬롯 개수 체크
		for (int i = 0; i < (int)Char._SkillSlot; i++) 
		{
			_SkillPotionGrid.transform.GetChild(i).gameObject.SetActive(true);		
		}

		for (int i = 0; i < (int)Char._SkillSlot; i++) 
		{
			_SkillPotionShadow.transform.GetChild(i).gameObject.SetActive(true);			
		}

		for (int i = 0, n = Char._Equip_Skill.Count; i < n; i++ ) 
		{
			GameObject Obj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _SkillPotionGrid.transform.GetChild(i).gameObject );
			Obj.GetComponent<ItemIcon>().SetItemIconWithItemCode( MyItemIconType.Sprite, (string)Char._Equip_Skill[i] );
			_SkillPotionEffect.transform.GetChild(i).gameObject.SetActive(true);			
		}

		MyAudioMgr.instance.PlaySound("Potal_01");
	}
}
