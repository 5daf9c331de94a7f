/*
 * Tabbed package shop. Each child of _BtnList is a tab button and each child of _List is a slot
 * list with the same name; ShowList enables only the chosen pair. It also holds the free slots
 * that register themselves, so their purchase progress can be redrawn. A cheat path grants every
 * paid package in the visible list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PackageShopUI : MonoBehaviour {

	public GameObject _List;
	public GameObject _BtnList;
	public GameObject _HereObj;

	public List< PackageShopSlot> _FreeSlotList = new List< PackageShopSlot> (); 

	void Start () {
		// The first tab needs both a button and a list named "A".
		ShowList( "A");
	}


	public void TouchCheat()
	{
		// 치트 ui가 켜져있지 않다면, 리턴한다.
		if( !LobbyMainUI.Singleton._CheatUI.activeSelf)
		{
			return;
		}

		// 켜져있는것 찾기.
		for( int i = 0; i < _List.transform.childCount; i++)
		{
			GameObject Check = _List.transform.GetChild( i).gameObject;
			bool isActive = Check.activeSelf;

			if( isActive)
			{
				// Each child of the active list must carry a PackageShopSlot; only the paid slots
				// are granted.
				for( int j = 0; j < Check.transform.childCount; j++)
				{
					GameObject SlotCheck = Check.transform.GetChild( j).gameObject;
					PackageShopSlot _Slot = SlotCheck.GetComponent< PackageShopSlot>();

					if( _Slot._FreeNeedPackageCount == 0)
					{
						_Slot.GetItem();
					}
				}


				break;
			}
		}
	}

	public void TouchBtn( GameObject sender)
	{
		string ListName = sender.name;
		ShowList( ListName);
		MyAudioMgr.instance.PlaySound( "Touch_01");
	}

	void ShowList( string ListName)
	{
		int BtnCount = _BtnList.transform.childCount;
		for( int i = 0; i < BtnCount; i++)
		{
			Transform CheckBtn = _BtnList.transform.GetChild( i);
			UIButton _Btn = CheckBtn.GetComponent< UIButton>();
			if( _Btn != null)
			{
				_Btn.enabled = true;
			}
		}

		Transform Btn = _BtnList.transform.FindChild( ListName);
		// Disabling the chosen button stops it from being pressed again, while the others stay
		// clickable.
		Btn.GetComponent< UIButton>().enabled = false;

		_HereObj.transform.position = Btn.transform.position;

		// 스크롤뷰 아래 모두 끈다.
		int Count = _List.transform.childCount;
		for( int i = 0; i < Count; i++)
		{
			_List.transform.GetChild(  i).gameObject.SetActive( false);
		}

		// 누른것만 활성화 시킨다.
		GameObject SelectList = _List.transform.FindChild( ListName).gameObject;
		SelectList.SetActive( true);

		// 스크롤뷰 포지션 초기화.
		_List.GetComponentInParent< UIScrollView>().ResetPosition();
		StartCoroutine( "SetPos", SelectList);
	}

	IEnumerator SetPos( GameObject sender)
	{
		// Waits one frame so the x position is set after the scroll view reset.
		yield return null;

		// 적당한 포지션으로 잡아준다.
		Vector3 _TmpPos = sender.transform.localPosition;
		_TmpPos.x = -278f;
		sender.transform.localPosition = _TmpPos;
	}

	// 무료 슬롯들의 구매 횟수 표시를 갱신한다.
	public void ReloadFreeSlot()
	{
		for( int i = 0; i < _FreeSlotList.Count; i++)
		{
			_FreeSlotList[i].CheckBuyCount();
		}
	}
}
