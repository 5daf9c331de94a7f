/*
 * Drives one slot of the character shop grid, keyed by its GameObject name, which is compared with
 * character base codes. Start fills the slot in a fixed order. SetCharData and SetState find the
 * owned CharData and classify the slot as NoGet, Get or Equip. SetCharDB and ShowBuyPrice then
 * read the table rows that ShowBtn, ShowName and ShowSkillCount depend on. The buy and equip
 * handlers change UserMgr, ask the parent CharShopUI to refresh every slot, and save.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class CharShopUISlot : MonoBehaviour
{
	public CharShopState _State;
	public ObscuredInt _Index;
	public UILabel _NameLabel;
	private Google2u.Char_DbRow _CharDB;
	public UILabel _AgeLabel;
	public UILabel _SkillSlotCount;
	private GameObject _SkillSlot;
	private GameObject _PotionSlot;
	private ObscuredInt _Cost;
	private GameObject _EquipBtn;
	private GameObject _BuyBtn;
	private GameObject _InUseBtn;
	private GameObject _NoBuyBtn;
	private CharData _CharData;
	private UILabel _LvLabel;

	protected void Awake()
	{
		this._InUseBtn = base.transform.FindChild("UI/Btn/InUse").gameObject;
		this._BuyBtn = base.transform.FindChild("UI/Btn/Buy").gameObject;
		this._EquipBtn = base.transform.FindChild("UI/Btn/Equip").gameObject;
		this._NoBuyBtn = base.transform.FindChild("UI/Btn/NoBuy").gameObject;
		this._SkillSlot = base.transform.FindChild("UI/Skill").gameObject;
		this._PotionSlot = base.transform.FindChild("UI/Potion").gameObject;
		this._LvLabel = base.transform.FindChild("Lv").GetComponent<UILabel>();
	}

	private void Start()
	{
		// The order matters: SetCharDB reads _State and _CharData, ShowBtn reads the _Cost set by
		// ShowBuyPrice, and ShowName and ShowSkillCount read _CharDB.
		this.SetCharData();
		this.ShowCharSprite();
		this.SetState();
		this.SetCharDB();
		this.ShowLv();
		this.ShowBuyPrice();
		this.ShowBtn();
		this.ShowName();
		this.ShowAge();
		this.ShowSkillCount();
		this.ShowPotionCount();
		base.StartCoroutine("AutoSetCenter");
	}

	private void ShowLv()
	{
		if (this._State == CharShopState.Equip || this._State == CharShopState.Get)
		{
			this._LvLabel.text = "Lv. " + this._CharData._Level.ToString("n0");
		}
		else
		{
			this._LvLabel.text = "Lv. 1";
		}
	}

	private void SetCharData()
	{
		// _CharData stays null when no owned entry matches, and ShowSkillCount and ShowPotionCount
		// return early in that case.
		int count = UserMgr.Singleton._CharList.Count;
		for (int i = 0; i < count; i++)
		{
			if (base.name.Equals(UserMgr.Singleton._CharList[i]._CharBaseCode))
			{
				this._CharData = UserMgr.Singleton._CharList[i];
				break;
			}
		}
	}

	public void ShowSkinUI()
	{
		GameObject SkinUIObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/SkinUI", MyUtil.GetMainUI());
		SkinUIObj.GetComponent<SkinUI>().SetCharBaseCode(base.gameObject.name, true);
	}

	private void ShowCharSprite()
	{
		base.transform.FindChild("Char/Char").GetComponent<UISprite>().spriteName = base.name + "_0";
	}

	private void ShowSkillCount()
	{
		// Hides the first four skill slots, then reactivates as many as the table's _Skill_Slot.
		// For example, a value of 2 leaves children 0 and 1 visible and children 2 and 3 hidden.
		for (int i = 0; i < 4; i++)
		{
			this._SkillSlot.transform.GetChild(i).gameObject.SetActive(false);
		}
		int SlotCount = this._CharDB._Skill_Slot;
		this._SkillSlotCount.text = MyUtil.GetLocalizeTextWithKey("value개", new string[]
		{
			SlotCount.ToString()
		});
		for (int j = 0; j < SlotCount; j++)
		{
			this._SkillSlot.transform.GetChild(j).gameObject.SetActive(true);
		}
		if (this._CharData == null)
		{
			return;
		}
		// Each equipped skill code gets an ItemIcon created inside the slot child with the same
		// index.
		for (int k = 0; k < this._CharData._Equip_Skill.Count; k++)
		{
			GameObject SlotObj = this._SkillSlot.transform.GetChild(k).gameObject;
			GameObject IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", SlotObj);
			IconObj.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, this._CharData._Equip_Skill[k]);
		}
	}

	private void ShowPotionCount()
	{
		if (this._CharData == null)
		{
			return;
		}
		for (int i = 0; i < this._CharData._Equip_Potion.Count; i++)
		{
			GameObject SlotObj = this._PotionSlot.transform.GetChild(i).gameObject;
			GameObject IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", SlotObj);
			IconObj.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, this._CharData._Equip_Potion[i]);
		}
	}

	private void ShowAge()
	{
		// The label's current text is passed as the substitution value of the "char_age" template.
		this._AgeLabel.text = MyUtil.GetLocalizeTextWithKey("char_age", new string[]
		{
			this._AgeLabel.text
		});
	}

	private void ShowName()
	{
		this._NameLabel.text = MyUtil.GetLocalizeTextWithKey(this._CharDB._Name, new string[0]);
	}

	public void TouchBuyBtn()
	{
		// When SubCash returns false nothing else happens, so the character is only added after
		// the cash has been taken.
		if (!UserMgr.Singleton.SubCash(this._Cost))
		{
			return;
		}
		MyUtil.AddNewChar(base.name);
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", LobbyMainUI.Singleton._EffectUI);
		MyUtil.ShowAlertWithLocalizeKey("NewChar_01", new string[0]);
		// ReloadAllSlot recomputes state and buttons for the whole grid, not only for this slot.
		base.GetComponentInParent<CharShopUI>().ReloadAllSlot();
		UserMgr.Singleton.SaveUserData();
	}

	public void TouchEquipBtn()
	{
		// Makes the owned entry whose base code equals this slot's name the current character. If
		// no entry matches, _CurrentCharIndex keeps its old value.
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			if (UserMgr.Singleton._CharList[i]._CharBaseCode.Equals(base.name))
			{
				UserMgr.Singleton._CurrentCharIndex = i;
				break;
			}
		}
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", LobbyMainUI.Singleton._EffectUI);
		// After the index changes, the lobby character, every slot's InUse or Equip button and the
		// open inventory are refreshed.
		GameObject.Find("CharMgr").GetComponent<LobbyCharMgr>().ReloadCharObj();
		base.GetComponentInParent<CharShopUI>().ReloadAllSlot();
		UserMgr.Singleton.SaveUserData();
		if (LobbyMainUI.Singleton._MyInventory != null)
		{
			LobbyMainUI.Singleton._MyInventory.GetComponent<MyInventoryUI>().ReloadItemInfo();
		}
		MyAudioMgr.instance.PlaySound("Equip_Item_01");
	}

	public void ShowBtn()
	{
		this._EquipBtn.SetActive(false);
		this._BuyBtn.SetActive(false);
		this._InUseBtn.SetActive(false);
		this._NoBuyBtn.SetActive(false);
		// A NoGet slot whose price is -1 shows only NoBuy. Otherwise the state picks one button:
		// InUse for Equip, Equip for Get, Buy for NoGet.
		if (this._State == CharShopState.NoGet && this._Cost == -1)
		{
			this._NoBuyBtn.SetActive(true);
			return;
		}
		if (this._State == CharShopState.Equip)
		{
			this._InUseBtn.SetActive(true);
		}
		else if (this._State == CharShopState.Get)
		{
			this._EquipBtn.SetActive(true);
		}
		else if (this._State == CharShopState.NoGet)
		{
			this._BuyBtn.SetActive(true);
		}
	}

	public void ShowIllust()
	{
		GameObject IllustUIObj = SimpleScript.MakeObjectWithParent("UI/Lobby/IllustUI", MyUtil.GetMainUI());
		IllustUIObj.GetComponent<IllustUI>().SetCharCode(base.name);
	}

	private void SetCharDB()
	{
		if (this._State == CharShopState.Equip || this._State == CharShopState.Get)
		{
			// Owned characters read the row for their level; for example, a slot named X at level
			// 3 reads "X_Lv3". Unowned characters read the level-1 row.
			this._CharDB = G2U._Char_DB.GetRow(base.name + "_Lv" + this._CharData._Level.ToString());
		}
		else
		{
			this._CharDB = G2U._Char_DB.GetRow(base.name + "_Lv1");
		}
	}

	private void ShowBuyPrice()
	{
		UILabel CostLabel = this._BuyBtn.transform.FindChild("Cost").GetComponent<UILabel>();
		// The price comes from the skin table row "<name>_0", the same suffix used for the slot
		// sprite.
		this._Cost = G2U._Skin_DB.GetRow(base.name + "_0")._CashPrice;
		CostLabel.text = this._Cost.ToString("n0");
	}

	public void ShowCharInfo()
	{
		base.GetComponentInParent<CharShopUI>().ShowCharInfo(base.gameObject, this._State);
	}

	public void SetState()
	{
		// Starts from NoGet on every call, so a slot whose name is not in _CharList ends in NoGet.
		this._Index = -1;
		this._State = CharShopState.NoGet;
		int count = UserMgr.Singleton._CharList.Count;
		for (int i = 0; i < count; i++)
		{
			if (UserMgr.Singleton._CharList[i]._CharBaseCode.Equals(base.name))
			{
				this._State = CharShopState.Get;
				break;
			}
		}
		if (this._State == CharShopState.Get)
		{
			// An owned character becomes Equip only when the entry at _CurrentCharIndex carries
			// this slot's base code.
			this._Index = UserMgr.Singleton._CurrentCharIndex;
			if (UserMgr.Singleton._CharList[this._Index]._CharBaseCode.Equals(base.name))
			{
				this._State = CharShopState.Equip;
			}
		}
	}

	private IEnumerator AutoSetCenter()
	{
		// Waits one frame, then centers the parent grid on this slot if it holds the current
		// character.
		yield return null;
		CharData _CurrentCharData = MyUtil.GetCurrentCharData();
		if (_CurrentCharData._CharBaseCode.Equals(base.name))
		{
			base.transform.parent.GetComponent<UICenterOnChild>().CenterOn(base.transform);
		}
		yield break;
	}
}
