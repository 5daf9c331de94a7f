/*
 * Shows the dungeon floor list once the server time check finishes. The UI child stays hidden
 * until MyServerTime reports done. Then one slot is built per entry of UserMgr's cleared-floor
 * list, plus a top-floor slot. The special panel appears if any floor is marked evil, and a label
 * shows the remaining time each second. The reset button charges Item_000500 equal to the reset
 * cost, marks those floors cleared, rebuilds the list and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonFloorUI : MonoBehaviour {
	public GameObject _FloorGrid;
	public UILabel _LateTimeLabel;

	public GameObject _ResetBtn;
	/// <summary>
	/// Recomputed by ShowResetCost on every list reload and read by TouchResetBtn, so the charge
	/// matches the shown label.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ResetCost; 

	public GameObject _EvilFloorUI;

	void Awake()
	{
		transform.FindChild ("UI").gameObject.SetActive (false);
	}
	// Use this for initialization
	IEnumerator Start () {
		ShowResetCost ();
		MyUtil.CheckServerTime (true, true);


		// Checks once per frame after the request above; the loop only ends when _isDone turns
		// true.
		while (true) {
			yield return null;
			if(MyServerTime._isDone)
			{
				break;
			}
		}

		transform.FindChild ("UI").gameObject.SetActive (true);

		ShowFloorList ();
		ShowEvilFloorUI ();
		StartCoroutine ("ShowLateTime");
	}

	void ShowEvilFloorUI()
	{
		// The panel is only turned on here and stays on until TouchHideEvilUI.
		for(int i=0; i<UserMgr.Singleton._ClearDungeonFloorIndex.Count; i++)
		{
			if(UserMgr.Singleton._ClearDungeonFloorIndex[i]._EvilFloor)
			{
				_EvilFloorUI.SetActive(true);
				break;
			}
		}
	}
	
	public void TouchHideEvilUI()
	{
		_EvilFloorUI.SetActive (false);
	}

	public void ReloadFloorList()
	{
		ShowResetCost ();
		ShowFloorList ();
	}

	void ShowFloorList()
	{
		GameObject _UsedObj = null;

		NGUITools.DestroyChildren (_FloorGrid.transform);

		int _Count = UserMgr.Singleton._ClearDungeonFloorIndex.Count;
		for (int i=0; i<_Count; i++) {
			GameObject _Obj = SimpleScript.MakeObjectWithParent("UI/Dungeon/DungeonFloorSlot", _FloorGrid);
			DungeonFloorSlot _Slot = _Obj.GetComponent<DungeonFloorSlot>();

			// The first slot whose SetFloorIndex returns true is kept; the grid is centred on it
			// only when there are more than two floors.
			bool _Used = _Slot.SetFloorIndex(i);
			_Slot.SetCostKey(MyUtil.GetConfigDB()._CostDungeonKey);

			if(_UsedObj == null && _Used)
				_UsedObj = _Obj;
		}

		GameObject _FinalObj = SimpleScript.MakeObjectWithParent("UI/Dungeon/DungeonFloorSlot", _FloorGrid);
		_FinalObj.GetComponent<DungeonFloorSlot>().SetTopFloor();

		_FloorGrid.GetComponent<UIGrid>().Reposition ();
		

		if(_Count > 2 && _UsedObj != null)
			StartCoroutine("SetCenter", _UsedObj.transform);
	}

	void ShowResetCost()
	{
		// Costs one key per uncleared floor, skipping the special floor that ends each group of
		// special index + 1 floors. Example: special index 4, floors 0 and 4 uncleared, cost 1.
		_ResetCost = 0;
		int _SpecialIndex = MyUtil.GetSpecialDungeonIndex ();
		for(int i=0; i<UserMgr.Singleton._ClearDungeonFloorIndex.Count; i++)
		{
			if(!UserMgr.Singleton._ClearDungeonFloorIndex[i]._Floor)	
			{
				if((i + 1) % (_SpecialIndex + 1) != 0)
					_ResetCost += 1;
			}
		}
		
		_ResetBtn.transform.FindChild ("CashLabel").GetComponent<UILabel>().text = _ResetCost.ToString();
	}

	public void TouchResetBtn()
	{
		if(_ResetCost == 0)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "DungeonAlert_02");
			return;
		}
		if(MyUtil.GetItemCountFromInventory("Item_000500") < (int)_ResetCost)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoKey_01");
			return;
		}
		
		// Charges first, then clears the same floors; ReloadFloorList then recomputes the cost as
		// zero, since every floor it counted is now cleared.
		UserMgr.Singleton.SubKey ((int)_ResetCost);
		
		int _SpecialIndex = MyUtil.GetSpecialDungeonIndex ();
		for(int i=0; i<UserMgr.Singleton._ClearDungeonFloorIndex.Count; i++)
		{
			// The same floors as the cost skips: the last of each group of special index + 1.
			if((i + 1) % (_SpecialIndex + 1) == 0)
				continue;

			if(!UserMgr.Singleton._ClearDungeonFloorIndex[i]._Floor)	
			{
				UserMgr.Singleton._ClearDungeonFloorIndex[i]._Floor = true;
			}
		}

		ReloadFloorList ();
		CurrentKeyUI.Singleton.ShowKeyCount ();
		MyUtil.ShowAlertWithLocalizeKey ("DungeonAlert_01");
		UserMgr.Singleton.SaveUserData ();
	}
	
	IEnumerator SetCenter(Transform sender)
	{
		// Waits one frame before centring, and the component is disabled straight after so the
		// centring happens once.
		yield return null;
		_FloorGrid.GetComponent<UICenterOnChild> ().CenterOn (sender);
		_FloorGrid.GetComponent<UICenterOnChild> ().enabled = false;
	}

	IEnumerator ShowLateTime()
	{
		while (true) {
			// Rewritten each second from MyServerTime's end and current times until this object is
			// destroyed.
			_LateTimeLabel.text = (MyServerTime._EndTime - MyServerTime._CurrentTime).ToString ();
			yield return new WaitForSeconds (1f);
		}
	}
}
