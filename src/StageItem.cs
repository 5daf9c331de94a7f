/*
 * Drives a dropped stage item. It picks an item from the stage's weighted drop table, shows its
 * icon, and blinks then destroys itself after a random timeout. The item goes into the inventory
 * when the player's character or a pet touches it after the drop jump ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageItem : JumpMoveItem {
	
	public string _StageCode;
	public int _HideCount;
	Google2u.Stage_DbRow _StageDB;
	
	public GameObject _ItemPos;
	ItemData  _ItemData;
	
	bool _GetItem;
	public GameObject _Obj;
	
	Unit _EaterUnit;
	
	// Use this for initialization
	void Start () {
		
		NGUITools.SetChildLayer(_transform, 0);
		SetItemData();
		StartCoroutine("StartHideCount");
	}
	
	/// <summary>
	/// With _HideCount 10 the wait is 8 to 10 s. The ten blinks then take about 1 s before the
	/// object is destroyed.
	/// </summary>
	IEnumerator StartHideCount() {
		
		float _WaitTime = Random.Range(_HideCount * 0.8f, _HideCount);
		yield return new WaitForSeconds(_WaitTime);
		
		for(int i=0; i<10; ++i) {
			_Obj.SetActive(false);
			yield return new WaitForSeconds(0.05f);
			_Obj.SetActive(true);
			yield return new WaitForSeconds(0.05f);
		}
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Builds a pool in which each drop code appears as many times as its probability. With codes
	/// [A, B] and weights [3, 1], A is picked 3 times in 4. The two stage lists are read by the
	/// same index. If all weights are zero, the pool is empty and indexing it fails.
	/// </summary>
	void SetItemData() {
		
		List<string> _ItemList = new List<string>();
		int _Count = MainSceneMgr._StageData._DropItemList.Count;
		
		for(int i=0; i<_Count; ++i) {
			int _P = MainSceneMgr._StageData._DropItemListProbability[i];
			for(int j=0; j<_P; ++j) {
				_ItemList.Add(MainSceneMgr._StageData._DropItemList[i]);
			}
		}
		
		SimpleScript.ShuffleList(_ItemList);
		string _ItemCode = _ItemList[Random.Range(0, _ItemList.Count)];
		ShowItemSprite(_ItemCode);
	}
	
	void ShowItemSprite(string ItemCode) {
		
		_ItemData = MyUtil.MakeNewItemData(ItemCode);
		GameObject _IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemPos, 0);
		ItemIcon _Icon = _IconObj.GetComponent<ItemIcon>();
		_Icon.SetItemIconWithItemData(MyItemIconType.Sprite, _ItemData);
		_Icon.HideUnique();
		_Icon.HideAdditivePassiveIcon();
	}
	
	
	/// <summary>
	/// _GetItem makes the pickup happen once, since OnTriggerStay fires every physics step while
	/// the collider overlaps.
	/// </summary>
	void OnTriggerStay(Collider sender) {
		
		if(_GetItem) return;
		if(!_JumpDone || !sender.CompareTag("Character"))
			return;
		
		Unit _TargetUnit = sender.GetComponent<BodyCollider>().GetUnitComponent();
		// The unit is stored before the type check so GetItemWithItemData can anchor its popup on
		// it.
		_EaterUnit = _TargetUnit;
		
		if(_TargetUnit._Type != MyCharType.MyChar && _TargetUnit._Type != MyCharType.Pet)
			return;
		
		// Of non-pet units, only the scene's main character collects the item.
		if(_TargetUnit._Type == MyCharType.Pet || MainSceneMgr.Singleton._MyChar == _TargetUnit._transform) {
			MyAudioMgr.instance.PlaySound("GetItem");
			_GetItem = true;
			GetItemWithItemData(_ItemData);
			StopCoroutine("StartHideCoinCount");
			
			if(_ItemData._ItemCode.Equals("Item_000030"))
				MyUtil.AddAchievementValue("Achievement_02");
			
			if(_ItemData._ItemCode.Equals("Item_000031"))
				MyUtil.AddAchievementValue("Achievement_01");
			
			// The object is deactivated rather than destroyed at pickup.
			_gameObject.SetActive(false);
		}
	}
	
	void GetItemWithItemData(ItemData ItemData) {
		
		// A null result from AddItemToInventory means the item was not added. Only a non-null
		// result records the item, shows the floating popup at the collecting unit and logs
		// success.
		if(UserMgr.Singleton.AddItemToInventory(ItemData, 1) != null) {
			MainSceneMgr._GetItemList.Add(ItemData);
			
			GameObject _FindItemUIObj = SimpleScript.MakeObjectWithParent("UI/MainScene/FindItemUI", MainUIMgr.Singleton._EffectUI);
			FindItemUI _FindItemUI = _FindItemUIObj.GetComponent<FindItemUI>();
			_FindItemUI.SetItemData(ItemData);
			_FindItemUIObj.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_EaterUnit._gameObject);
			
			MainUIMgr.Singleton.ShowLog(MyLogType.GetItem, MyUtil.GetLocalizeTextWithKey("GetItem_01"));
		
		} else {
			MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Err_07_01"));
		}
	}
}
