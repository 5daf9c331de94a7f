/*
 * A drag-and-drop slot for one entry of UserMgr.Singleton._CharList. It shows the character's
 * current skin sprite, localized name, level and 1-based position. When the slot is released over
 * another slot, the two list entries swap places, the current character index follows the
 * character that moved, and SelectTeamUI rebuilds every slot.
 */
using System;
using UnityEngine;

public class PotalCharSlot : UIDragDropItem
{
	public UISprite _CharSprite;

	public UILabel _NameLabel;

	public UILabel _LvLabel;

	public UILabel _CountLabel;

	public int _CharIndex;

	private string _CharBaseCode;

	private bool _ChangeIndex;

	public void SetCharBaseCode(int Index)
	{
		this._CharIndex = Index;
		this.ShowSlot();
		this._CountLabel.text = (base.transform.GetSiblingIndex() + 1).ToString();
	}

	private void ShowSlot()
	{
		int skinIndex = (int)UserMgr.Singleton._CharList[this._CharIndex]._CurrentSkinIndex;
		this._CharSprite.spriteName = (string)UserMgr.Singleton._CharList[this._CharIndex]._Skin[skinIndex];
		this._NameLabel.text = MyUtil.GetLocalizeTextWithKey((string)UserMgr.Singleton._CharList[this._CharIndex]._Name);
		this._LvLabel.text = "Lv." + UserMgr.Singleton._CharList[this._CharIndex]._Level.ToString("n0");
	}

	protected override void OnDragDropRelease(GameObject sender)
	{
		base.GetComponent<BoxCollider>().enabled = true;
		// Slots go under the grid so Reposition lays them out, then return to the move list where
		// dragging happens.
		base.GetComponentInParent<SelectTeamUI>().MoveSlotList("Grid");
		base.GetComponentInParent<UIGrid>().Reposition();
		base.GetComponentInParent<SelectTeamUI>().MoveSlotList("Move");
		PotalCharSlot targetSlot = sender.GetComponent<PotalCharSlot>();
		if (targetSlot == null)
		{
			return;
		}
		// If the dragged character is the selected one, the selection moves to the target's
		// position; _ChangeIndex stops ChangeCharList from moving it again.
		if (!this._ChangeIndex && (int)UserMgr.Singleton._CurrentCharIndex == this._CharIndex)
		{
			UserMgr.Singleton._CurrentCharIndex = targetSlot.transform.GetSiblingIndex();
			this._ChangeIndex = true;
		}
		this.ChangeCharList(targetSlot.transform.GetSiblingIndex());
		base.OnDragDropEnd();
	}

	private void ChangeCharList(int Index)
	{
		// This is the reverse case, where the selection sat on the target. Example: selected index
		// 2, dragging slot 0 onto slot 2 sets the selection to 0.
		if (!this._ChangeIndex && (int)UserMgr.Singleton._CurrentCharIndex == Index)
		{
			UserMgr.Singleton._CurrentCharIndex = this._CharIndex;
			this._ChangeIndex = true;
		}
		CharData charData = UserMgr.Singleton._CharList[Index].Clone();
		UserMgr.Singleton._CharList[Index] = UserMgr.Singleton._CharList[this._CharIndex];
		UserMgr.Singleton._CharList[this._CharIndex] = charData;
		base.transform.GetComponentInParent<SelectTeamUI>().ShowMyCharList();
		MyAudioMgr.instance.PlaySound("Equip_Item_01");
		SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_02", MyUtil.GetMainUI(), false);
		this._ChangeIndex = false;
	}
}
