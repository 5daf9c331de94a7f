/*
 * Detail panel and slot refresher for the character shop. Each CharShopUISlot in _Grid calls back
 * here. ShowCharInfo fills the shared info panel from the tapped slot. ReloadAllSlot re-derives
 * every slot's owned or equipped state and its buttons after a purchase or an equip. Ownership is
 * decided by matching a slot's GameObject name against _CharBaseCode in
 * UserMgr.Singleton._CharList.
 */
using System;
using UnityEngine;

public class CharShopUI : MonoBehaviour
{
	public GameObject _Grid;
	public GameObject _InfoUI;
	public GameObject _CharStatUI;
	public UILabel _LvLabel;

	public void ReloadAllSlot()
	{
		// Assumes every child of _Grid carries a CharShopUISlot, and refreshes only each slot's
		// state and buttons, not its labels or icons.
		for (int i = 0; i < this._Grid.transform.childCount; i++)
		{
			CharShopUISlot Slot = this._Grid.transform.GetChild(i).GetComponent<CharShopUISlot>();
			Slot.SetState();
			Slot.ShowBtn();
		}
	}

	public void ShowCharInfo(GameObject sender, CharShopState _State)
	{
		this._InfoUI.SetActive(true);
		UISprite CharSprite = this._InfoUI.transform.FindChild("UI/UI/Char").GetComponent<UISprite>();
		CharSprite.spriteName = sender.transform.FindChild("Char/Char").GetComponent<UISprite>().spriteName;
		this._InfoUI.transform.FindChild("UI/UI/Panel").GetComponent<UIScrollView>().ResetPosition();
		// For an unowned character this returns a temporary level-1 CharData, so the stat panel
		// and the "Lv." label still have data to show.
		CharData charDataInCharList = this.GetCharDataInCharList(sender.name);
		// The previous passive UI is destroyed before a new one is made, so repeated taps do not
		// stack stat panels.
		NGUITools.DestroyChildren(this._CharStatUI.transform);
		GameObject PassiveUIObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/CharPassiveUI", this._CharStatUI);
		this._CharStatUI.GetComponentInParent<UIScrollView>().ResetPosition();
		CharPassiveUI PassiveUI = PassiveUIObj.GetComponent<CharPassiveUI>();
		PassiveUI.SetCharData(charDataInCharList);
		this._LvLabel.text = "Lv." + charDataInCharList._Level.ToString();
		if (this.CheckHaveChar(sender.name))
		{
			this._InfoUI.transform.FindChild("UI/UI/Have").gameObject.SetActive(true);
			this._InfoUI.transform.FindChild("UI/UI/NoHave").gameObject.SetActive(false);
		}
		else
		{
			this._InfoUI.transform.FindChild("UI/UI/Have").gameObject.SetActive(false);
			this._InfoUI.transform.FindChild("UI/UI/NoHave").gameObject.SetActive(true);
		}
	}

	private bool CheckHaveChar(string CharBaseCode)
	{
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			if (charData._CharBaseCode.Equals(CharBaseCode))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Linear search by base code. On a miss, the new CharData is built from the "&lt;code&gt;_Lv1"
	/// rows and is not added to _CharList.
	/// </summary>
	private CharData GetCharDataInCharList(string CharBaseCode)
	{
		for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
		{
			CharData charData = UserMgr.Singleton._CharList[i];
			if (charData._CharBaseCode.Equals(CharBaseCode))
			{
				return charData;
			}
		}
		CharData NewCharData = new CharData();
		string Lv1Code = CharBaseCode + "_Lv1";
		NewCharData._CharBaseCode = CharBaseCode;
		NewCharData._Level = 1;
		NewCharData._PassiveData._MaxHP = G2U._Char_DB.GetRow(Lv1Code)._MaxHP;
		NewCharData._PassiveData = MyUtil.GetCharPassiveDB(Lv1Code);
		return NewCharData;
	}
}
