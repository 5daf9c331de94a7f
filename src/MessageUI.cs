/*
 * Message inbox panel. Start removes zero-count messages and builds the list. ShowList copies
 * UserMgr's messages into _SaveMessageDataList and spawns one MessageSlot per entry, ten per
 * frame. When the panel is shown again, OnEnable compares the copy with the live list and rebuilds
 * if the count or any item differs. AllGetMessage claims every visible slot, and OnDestroy saves
 * user data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageUI : MonoBehaviour 
{
	/// <summary>
	/// Set in Start so the first OnEnable, which Unity runs before Start, skips the comparison
	/// while the copy is still null.
	/// </summary>
	bool _On = false;
	// 올바른 리스트가 들어갔는지 확인
	public List<MessageData> _SaveMessageDataList = null;
	
	public GameObject _List = null;
	public GameObject _UI = null;
	public GameObject _LoadingUI = null;
	
	void Start()
	{
		CheckErrItem();
		
		_On = true;
		StartCoroutine( "ShowList" );
	}
	
	void OnEnable()
	{
		if( _On == true )
		{
			if( _SaveMessageDataList.Count != UserMgr.Singleton._MessageList.Count ) // 갯수가 다르면 새로 로딩
			{
				StartCoroutine( "ShowList" );
				return;
			}
			
			// Compares by index, so a reordered list also triggers a rebuild.
			for( int i = 0; i < _SaveMessageDataList.Count; i++ )
			{
				ItemData _SaveItemData = _SaveMessageDataList[ i ]._ItemData;
				if( _SaveItemData.Equals( UserMgr.Singleton._MessageList[ i ]._ItemData ) == false ) // 아이템 정보가 달라지면 새로 로딩
				{
					StartCoroutine( "ShowList" );
					break;
				}
			}
		}
	}
	
	void CheckErrItem() // 갯수가 0인 메일은 제거
	{
		bool _bRemove = false;
		for( int i = 0; i < UserMgr.Singleton._MessageList.Count; i++ )
		{
			if( ( int )UserMgr.Singleton._MessageList[ i ]._Count == 0 )
			{
				UserMgr.Singleton._MessageList.RemoveAt( i );
				// Steps back so the element shifted into index i is checked as well; removing
				// index 2 moves the old index 3 into 2.
				i--;
				_bRemove = true;
			}
		}
		if( _bRemove == true )
		{
			MessageIcon.Singleton.ReloadMessageCount();
			MyUtil.ShowAlertWithLocalizeKey( AlertType.AutoHide, "Err_Message_01" );
			UserMgr.Singleton.SaveUserData();
		}
	}
	
	IEnumerator ShowList()
	{
		_LoadingUI.SetActive( true );
		
		NGUITools.DestroyChildren( _List.transform );
		int _Count = UserMgr.Singleton._MessageList.Count;
		
		if( _SaveMessageDataList != null )
			_SaveMessageDataList.Clear();
		
		// A copy, so later removals from UserMgr's list leave it unchanged until the next rebuild.
		_SaveMessageDataList = new List<MessageData>( UserMgr.Singleton._MessageList );
		
		CheckNoMessage();
		if( _Count == 0 )
		{
			_LoadingUI.SetActive( false );
			yield break;
		}
		
		// Hidden while being filled, so the grid repositions once at the end.
		_List.SetActive( false );
		for( int i = 0; i < _Count; )
		{
			// Yields at i = 0, 10, 20 and so on, so 25 messages are spawned over three frames.
			if( i % 10 == 0 )
				yield return null;
			
			GameObject _MessageSlot = SimpleScript.MakeObjectWithParent( "UI/Lobby/MessageUI/MessageSlot", _List );
			MessageSlot _MessageSlotScript = _MessageSlot.GetComponent<MessageSlot>();
			
			_MessageSlotScript.SetMessageData( _SaveMessageDataList[ i ] );
			i++;
		}
		
		_List.SetActive( true );
		_List.GetComponent<UIGrid>().Reposition();
		
		_LoadingUI.SetActive( false );
	}
	
	public void AllGetMessage()
	{
		bool _bAdd = false;
		for( int i = 0; i < _List.transform.childCount; i++ )
		{
			GameObject _MessageSlot = _List.transform.GetChild( i ).gameObject;
			
			// Inactive slots have already been claimed, so they are skipped.
			if( _MessageSlot.activeSelf == false )
				continue;
			
			MessageSlot _MessageSlotScript = _MessageSlot.GetComponent<MessageSlot>();
			
			ItemData _ItemData = UserMgr.Singleton.AddItemToInventory( _MessageSlotScript._MyMessageData._ItemData, ( int )_MessageSlotScript._MyMessageData._Count );
			if( _ItemData == null )
			{
				MyUtil.ShowAlertWithLocalizeKey( AlertType.Red, "MessageErr_01" );
				_bAdd = false;
				break;
			}
			
			UserMgr.Singleton._MessageList.Remove( _MessageSlotScript._MyMessageData );
			
			_MessageSlotScript.gameObject.SetActive( false );
			_bAdd = true;
		}
		
		if( _bAdd )
		{
			SimpleScript.MakeObjectWithParent( "Effect/LobbyScene/WhiteEffect_01", LobbyMainUI.Singleton._MainUI );
			
			MyAudioMgr.instance.PlaySound( "GetItem" );
		}
		else 
		{
			MyUtil.ShowAlertWithLocalizeKey( AlertType.AutoHide, "NoMessage_01" );
		}
		
		CheckNoMessage();
		_List.GetComponent<UIGrid>().Reposition();

		// Resets the scroll view after rows have disappeared.
		_List.GetComponentInParent<UIScrollView>().ResetPosition();
		MessageIcon.Singleton.ReloadMessageCount();
	}
	
	public void CheckNoMessage()
	{
		GameObject _NoMessage = transform.FindChild( "UI/NoMessage" ).gameObject;
		if( UserMgr.Singleton._MessageList.Count == 0 )
		{
			_NoMessage.SetActive( true );
		}
		else 
		{
			_NoMessage.SetActive( false );
		}
	}
	
	void OnDestroy()
	{
		UserMgr.Singleton.SaveUserData();
	}
}
