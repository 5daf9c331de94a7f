/*
 * Fills an item detail panel from one ItemData. SetItemData stores the item, fills the stat rows
 * under the "Grid" child, rebuilds the icon under "ItemSlot", and then writes the colored name.
 * Every stat row goes through SetDetailUISlot, which activates the row and then hides it again
 * when its value is zero, so rows left from a previously shown item are reset on each call. After
 * all rows are set, the grid is repositioned and the enclosing scroll view reset, so hidden rows
 * leave no gaps. HideItemIcon and SetHighLightPassive are extra adjustments that act on named
 * children directly.
 */
using System;
using UnityEngine;

public class ItemDetailInfo : MyClass
{

        #region Vars
        /// <summary>
        /// Item currently shown; set by SetItemData and read by every fill step, including the
        /// ItemLv case in SetDetailUISlot.
        /// </summary>
        public ItemData _ItemData;
        /// <summary>
        /// Looked up on the first ShowItemName call and reused afterwards.
        /// </summary>
        UILabel _NameLabel;
	UILabel _BUFFLabel;

	/// <summary>
	/// Cached "ItemSlot" object; its children are destroyed and replaced on each ShowItemIcon call.
	/// </summary>
	GameObject _ItemPos;
        #endregion
        #region Methods

	/// <summary>
	/// Hides the icon, name, shadow and DetailItemSlot children and moves Grid to a fixed local
	/// position; all five children must exist or FindChild returns null and the call throws.
	/// </summary>
	public void HideItemIcon () {
		_transform.FindChild ("ItemSlot").gameObject.SetActive (false);
		_transform.FindChild ("Name").gameObject.SetActive (false);
		_transform.FindChild ("Shadow").gameObject.SetActive (false);
		_transform.FindChild ("DetailItemSlot").gameObject.SetActive (false);
		_transform.FindChild ("Grid").localPosition = new Vector3 (-110, 20, 0);
	}

	/// <summary>
	/// Shows the item with the icon's buff sprite hidden.
	/// </summary>
	public void SetItemData(ItemData ItemData) {
		SetItemData (ItemData, false);
	}

        /// <summary>
        /// ShowBUFF only controls the buff sprite on the icon; the BUFF row in the details depends
        /// on the item type and _BuffPoint instead.
        /// </summary>
        public void SetItemData(ItemData ItemData, bool ShowBUFF) {
		
		_ItemData = ItemData;
		
		this._ItemData = ItemData;
		SetDetailUIWithItemData(this.transform.FindChild("Grid").gameObject);
		ShowItemIcon (ShowBUFF);
		ShowItemName ();

	}

	/// <summary>
	/// Tints the ATK, DEF and IncMaxHP value labels light red; SetItemData does not set these
	/// colors, so the tint stays on a reused panel.
	/// </summary>
	public void SetHighLightPassive () {
        
		Color ChangeColor = new Color (1, 0.3f, 0.3f);
		transform.FindChild ("Grid/ATK/Value").GetComponent<UILabel> ().color = ChangeColor;
		transform.FindChild ("Grid/DEF/Value").GetComponent<UILabel> ().color = ChangeColor;
		transform.FindChild ("Grid/IncMaxHP/Value").GetComponent<UILabel> ().color = ChangeColor;

	}

	void ShowItemName () {
		if (this.transform.FindChild("Name") == null) {
			return;
		}

		if (_NameLabel == null) {
			_NameLabel = this.transform.FindChild ("Name").GetComponent<UILabel> ();
		}

		// The level is clamped to at least 1 so the color index Level - 1 is never negative: level
		// 0 uses index 0, level 3 uses index 2.
		int Level = (int)_ItemData._Level;
		Level = Math.Max (Level, 1);

		_NameLabel.text = MyUtil.GetConfigDB ()._Equipment_Lv_Color [Level - 1] + MyUtil.GetItemName (_ItemData);
	}
        void ShowItemIcon(bool ShowBUFF)
        {
			if (this.transform.FindChild("ItemSlot") == null) {
				return;
			}

			if (_ItemPos == null) {
				_ItemPos = this.transform.FindChild ("ItemSlot").gameObject;
			}

			// Clearing the slot first keeps exactly one icon under it after each call.
			NGUITools.DestroyChildren (_ItemPos.transform);
			
            GameObject ItemBg = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos);

			ItemBg.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);

		if (ShowBUFF == false) {
			ItemBg.GetComponent<ItemIcon> ().HideBuffSprite ();
		}
        }
	
		void SetDetailUIWithItemData(GameObject DetailUI) {

		// For items other than weapon, shield or accessory the BUFF row is hidden; for those three
		// it is filled only when a BUFF child exists.
		if (_ItemData._ItemType != MyItemType.Weapon && _ItemData._ItemType != MyItemType.Shield && _ItemData._ItemType != MyItemType.Accessori ) {
			this.transform.FindChild("BUFF").gameObject.SetActive(false);//weapon 아닐때. 안 보여 주기.

		} else if (this.transform.FindChild ("BUFF")) {
			GameObject BUFF = this.transform.FindChild ("BUFF").gameObject;

			if (_ItemData._BuffPoint != 0) {
				BUFF.SetActive (true);

				string TitlePlusString = MyUtil.GetLocalizeTextWithKey ("축복");
				// The float cast avoids integer division; with _BuffPoint 3 and _MaxBuffCount 10
				// this gives 30, so the label reads the localized title followed by "(30%)".
				int BUFFPercent = SimpleScript.ConvertInt((float)_ItemData._BuffPoint / MyUtil.GetConfigDB ()._MaxBuffCount * 100);
				TitlePlusString = TitlePlusString + "(" + BUFFPercent.ToString () + "%)";
				BUFF.GetComponentInChildren<UILabel> ().text = TitlePlusString;
			} else {
				BUFF.SetActive (false);	
			}
		}

		#region ItemPassive
		// ATK, DEF and IncMaxHP pass their enchant amount, which SetDetailUISlot appends as "
		// (+n)"; the other rows use the overload with enchant 0.
		SetDetailUISlot (DetailUI, "ATK", MyUtil.GetItemPassiveValue ("ATK", _ItemData), _ItemData._EnchantATK);
		SetDetailUISlot (DetailUI, "DEF", MyUtil.GetItemPassiveValue ("DEF", _ItemData), _ItemData._EnchantDEF);
		SetDetailUISlot (DetailUI, "IncMaxHP", MyUtil.GetItemPassiveValue ("IncMaxHP", _ItemData), _ItemData._EnchantMaxHP);
		SetDetailUISlot (DetailUI, "ATKSpeed", (float)_ItemData._PassiveData._ATKSpeed);
		SetDetailUISlot (DetailUI, "IncCoin", (float)_ItemData._PassiveData._IncCoin);
		SetDetailUISlot (DetailUI, "BossAddDamage", (float)_ItemData._PassiveData._BossAddDamage);
		SetDetailUISlot (DetailUI, "DecBulletDamage", (float)_ItemData._PassiveData._DecBulletDamage);
		SetDetailUISlot (DetailUI, "DoubleDamage", (float)_ItemData._PassiveData._DoubleDamage);
		SetDetailUISlot (DetailUI, "Penetration", (float)_ItemData._PassiveData._Penetration);
		SetDetailUISlot (DetailUI, "Miss", (float)_ItemData._PassiveData._Miss);
		SetDetailUISlot (DetailUI, "CRI", (float)_ItemData._PassiveData._CRI);
		SetDetailUISlot (DetailUI, "IncCRIDamage", (float)_ItemData._PassiveData._IncCRIDamage);
		#endregion

		// Potions show the HP amount from the item DB row's _Etc_Value; every other item passes 0,
		// which hides the HP row.
		if (_ItemData._ItemType == MyItemType.HpPotion) {

			int PotionValue = SimpleScript.ConvertInt(G2U._Item_DB.GetRow(_ItemData._ItemCode)._Etc_Value);
			SetDetailUISlot(DetailUI, "HP", (float)PotionValue);
		} else {
			SetDetailUISlot(DetailUI, "HP", 0);
		}
	
		#region ExtraInfo
		  
		SetDetailUISlot (DetailUI, "UniquePoint", MyUtil.GetUniquePointWithItemData (_ItemData));
		SetDetailUISlot(DetailUI, "IncATK", (float)_ItemData._PassiveData._IncATK);
		SetDetailUISlot(DetailUI, "IncDEF", (float)_ItemData._PassiveData._IncDEF);
		SetDetailUISlot (DetailUI, "IncMoveSpeed", (float)_ItemData._PassiveData._IncMoveSpeed);
		SetDetailUISlot(DetailUI, "IncSkillLv", (float)_ItemData._PassiveData._IncSkillLv);

		// Only equipment shows ItemLv; for other types UniquePoint and ItemLv are hidden here,
		// overriding the UniquePoint row activated above even when its value was nonzero.
		if (_ItemData._ItemType == MyItemType.Accessori  || _ItemData._ItemType == MyItemType.Shield  || _ItemData._ItemType == MyItemType.Weapon) {
			SetDetailUISlot (DetailUI, "ItemLv", _ItemData._Level);
		} else {
			DetailUI.transform.FindChild ("UniquePoint").gameObject.SetActive (false);
			DetailUI.transform.FindChild ("ItemLv").gameObject.SetActive (false);
		}

		#endregion

		#region Additive Passive

		// All four additive-passive rows start hidden, and the loop reveals one row and its blank
		// per list entry; only indices 0 and 1 have rows.
		GameObject AdditivePassive_1 = DetailUI.transform.FindChild ("AdditivePassive_1").gameObject;
		GameObject AdditivePassive_1_Blank = DetailUI.transform.FindChild ("AdditivePassive_1_Blank").gameObject;
		GameObject AdditivePassive_2 = DetailUI.transform.FindChild ("AdditivePassive_2").gameObject;
		GameObject AdditivePassive_2_Blank = DetailUI.transform.FindChild ("AdditivePassive_2_Blank").gameObject;
		AdditivePassive_1.SetActive (false);
		AdditivePassive_1_Blank.SetActive (false);
		AdditivePassive_2.SetActive (false);
		AdditivePassive_2_Blank.SetActive (false);

		for (int i = 0; i < _ItemData._AdditivePassive.Count; ++i) {

			GameObject AdditivePassive = null;

			if (i == 0) {
				AdditivePassive_1.SetActive (true);
				AdditivePassive_1_Blank.SetActive (true);
				AdditivePassive = AdditivePassive_1;
			} else if (i == 1) {
				AdditivePassive_2.SetActive (true);
				AdditivePassive_2_Blank.SetActive (true);
				AdditivePassive = AdditivePassive_2;
			
			}

			// Both labels are cleared and the Blank child shown before filling, so Blank is hidden
			// only when the entry has a non-empty passive name.
			UILabel NameLabel	= AdditivePassive.transform.FindChild ("Name").GetComponent<UILabel> ();
			NameLabel.text = string.Empty;
			UILabel ValueLabel	= AdditivePassive.transform.FindChild ("Value").GetComponent<UILabel> ();
			ValueLabel.text = string.Empty;
			GameObject Blank = AdditivePassive.transform.FindChild ("Blank").gameObject;
			Blank.SetActive (true);


			AdditivePassiveInfo AdditivePassiveInfo = MyUtil.GetAdditivePassiveInfo (_ItemData._AdditivePassive[i]);
			NameLabel.text = AdditivePassiveInfo._PassiveName;
			ValueLabel.text = AdditivePassiveInfo._Value;

			if (AdditivePassiveInfo._PassiveName != string.Empty) {
				Blank.SetActive (false);
			}
		}
		#endregion

		#region CrystalInfo

		// Crystal rows read their value and passive type as strings from the crystal DB;
		// Enum.Parse throws ArgumentException when the type string names no PassiveType member.
		if (_ItemData._ItemType == MyItemType.Crystal) {
			
			string Value = G2U._Crystal_DB.GetRow (_ItemData._ItemCode)._Value;
			string PassiveString = G2U._Crystal_DB.GetRow (_ItemData._ItemCode)._PassiveType;
			string PassiveName = MyUtil.GetPassiveName ((PassiveType)Enum.Parse (typeof(PassiveType), PassiveString));

			Transform CrystalInfoTran = DetailUI.transform.FindChild ("CrystalInfo");
			CrystalInfoTran.transform.FindChild ("Value").GetComponent<UILabel> ().text = MyUtil.GetLocalizeTextWithKey ("MagicStoneInfo_01", PassiveName, Value);
			CrystalInfoTran.gameObject.SetActive (true);

			GameObject CrystalInfo_Blank = DetailUI.transform.FindChild ("CrystalInfo_Blank").gameObject;
			CrystalInfo_Blank.SetActive (true);

		} else {
			GameObject CrystalInfo = DetailUI.transform.FindChild ("CrystalInfo").gameObject;
			CrystalInfo.SetActive (false);

			GameObject CrystalInfo_Blank = DetailUI.transform.FindChild ("CrystalInfo_Blank").gameObject;
			CrystalInfo_Blank.SetActive (false);

		}

		#endregion

		#region InfoText
        // The Info row is always filled, whatever the item type.
        Transform Info = DetailUI.transform.FindChild("Info");
		Info.transform.FindChild ("Value").GetComponent<UILabel> ().text = MyUtil.GetItemInfo (_ItemData);

		#endregion

		// Repositioning after all activations lets hidden rows collapse; ResetPosition then
		// returns the nearest UIScrollView on this object or its parents to its start.
		DetailUI.GetComponent<UIGrid> ().Reposition ();
		DetailUI.GetComponentInParent<UIScrollView> ().ResetPosition ();
	}
		/// <summary>
		/// Builds the localization key from the level, e.g. level 3 looks up "Item_Lv3".
		/// </summary>
		string GetItemLvTitle(int Level) {
			return MyUtil.GetLocalizeTextWithKey ("Item_Lv" + Level.ToString ());
		}
		/// <summary>
		/// A missing row is skipped silently; an existing row is activated, then hidden again when
		/// Value is 0, so zero stats never show.
		/// </summary>
		void SetDetailUISlot(GameObject DetailUI, string SlotName, float Value, int EnchantValue) {
			Transform Info = DetailUI.transform.FindChild(SlotName);
			if(Info != null) {
				GameObject InfoGo = Info.gameObject;
				InfoGo.SetActive(true);
				
				if (Value != 0) {
					string ValueString = string.Empty;
					ValueString = MyUtil.GetPassiveValueString (SlotName, Value);
					if (SlotName.Equals("ItemLv")) {
						// For ItemLv the generic string is replaced by the level color and title;
						// Value is at least 1 here, so the index Value - 1 is valid. The Value2
						// label gets the level range times 100, truncated and raised to at least
						// 1: 0.004 gives 0, shown as 1.
						ValueString = MyUtil.GetConfigDB()._Equipment_Lv_Color[(int)Value - 1] + GetItemLvTitle((int)Value);
						UILabel Label = Info.transform.FindChild ("Value2").GetComponent<UILabel> ();
						int Percent = (int)(MyUtil.GetLevelRangeWithItemData (_ItemData) * 100) ;
						Percent = Math.Max (Percent, 1);
						Label.text = MyUtil.GetLocalizeTextWithKey ("Equipment_Percent_01" , Percent.ToString());
					}
						// These three rows always carry the enchant suffix, even " (+0)"; "n0"
						// adds group separators, so 1500 becomes " (+1,500)" under an English
						// culture.
						if (SlotName.Equals("IncMaxHP")) {
							ValueString = ValueString + " (+" + EnchantValue.ToString ("n0") + ")";
						} else if(SlotName.Equals("ATK")) {
							ValueString = ValueString + " (+" + EnchantValue.ToString ("n0") + ")";
						}else if(SlotName.Equals("DEF")) {
							ValueString = ValueString + " (+" + EnchantValue.ToString ("n0") + ")";
						}
							
					InfoGo.transform.FindChild("Value").GetComponent<UILabel>().text = ValueString;
					// The formatted UniquePoint string must contain a '.'; "12.5" puts "12." in
					// Value and "5" in its Point child.
					if (SlotName.Equals("UniquePoint")) {
						InfoGo.transform.FindChild("Value").GetComponent<UILabel>().text = ValueString.Split('.')[0] + ".";
						InfoGo.transform.FindChild("Value").transform.FindChild("Point").GetComponent<UILabel>().text  = ValueString.Split('.')[1];
					}
				}else {
					InfoGo.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Rows without an enchant amount pass 0; only ATK, DEF and IncMaxHP ever print it.
		/// </summary>
		void SetDetailUISlot(GameObject DetailUI, string SlotName, float Value) {
			SetDetailUISlot (DetailUI, SlotName, Value, 0);
		}
		#endregion
           



}
