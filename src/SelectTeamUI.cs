/*
 * Team selection screen. It builds one PotalCharSlot per UserMgr.Singleton._CharList entry, in
 * list order, under a UIGrid, then moves the slots under a separate move list where they are
 * dragged. Each slot swap calls ShowMyCharList again to rebuild everything. The dungeon button
 * saves user data, shows a white effect and loads the dungeon lobby scene one second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectTeamUI : MonoBehaviour
{
	public GameObject _CharGrid;

	public GameObject _WhiteEffectUI;

	public GameObject _MoveList;

	public List<Transform> _Slotlist = new List<Transform>();

	private IEnumerator Start()
	{
		this.ShowMyCharList();
		yield return null;
		this.ShowMyCharList();
		yield break;
	}

	public void ShowMyCharList()
	{
		// Slots normally sit under the move list rather than the grid, so clearing the grid alone
		// would leave them; each tracked slot is destroyed as well.
		NGUITools.DestroyChildren(this._CharGrid.transform);
		if (this._Slotlist.Count != 0)
		{
			for (int i = 0; i < this._Slotlist.Count; i++)
			{
				UnityEngine.Object.Destroy(this._Slotlist[i].gameObject);
			}
		}
		this._Slotlist.Clear();
		int count = UserMgr.Singleton._CharList.Count;
		for (int j = 0; j < count; j++)
		{
			GameObject slotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/PotalUI/PotalCharSlot", this._CharGrid, false);
			slotObj.name = (string)UserMgr.Singleton._CharList[j]._CharBaseCode;
			slotObj.GetComponent<PotalCharSlot>().SetCharBaseCode(j);
			this._Slotlist.Add(slotObj.transform);
		}
		this._CharGrid.GetComponent<UIGrid>().Reposition();
		this.MoveSlotList("Move");
	}

	public void MoveSlotList(string ObjName)
	{
		// Any name other than "Grid" sends the slots to the move list.
		if (ObjName.Equals("Grid"))
		{
			for (int i = 0; i < this._Slotlist.Count; i++)
			{
				this._Slotlist[i].parent = this._CharGrid.transform;
				this._Slotlist[i].localScale = Vector3.one;
			}
		}
		else
		{
			for (int j = 0; j < this._Slotlist.Count; j++)
			{
				this._Slotlist[j].parent = this._MoveList.transform;
				this._Slotlist[j].localScale = Vector3.one;
			}
		}
	}

	public void GoToDungeon()
	{
		UserMgr.Singleton.SaveUserData();
		base.StartCoroutine("LoadDungeonScene");
	}

	private IEnumerator LoadDungeonScene()
	{
		this._WhiteEffectUI.SetActive(true);
		yield return new WaitForSeconds(1f);
		SimpleScript.LoadScene("DungeonLobbyScene");
		yield break;
	}
}
