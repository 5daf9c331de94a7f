/*
 * One row of the message list, which shows a message's attached item and claims it into the
 * inventory. SetMessageData drops messages whose item is missing from the item table and shows an
 * error marker instead. TouchGetBtn adds the item, removes the message from UserMgr and hides the
 * row. It then refreshes the grid, the empty label and the icon count, and saves.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class MessageSlot : MonoBehaviour 
{
	public MessageData _MyMessageData = null;
	
	public GameObject _ItemPos = null;
	public UILabel _Text = null;
	
	public GameObject _GetBtn = null;
	
	public GameObject _Err = null;
	
	DateTime _EndTime;

	/// <summary>
	/// True when the item table returns a row for the code.
	/// </summary>
	private bool CheckItemInDB( string ItemCode )
	{
		bool _Return = false;
		
		Google2u.Item_DbRow _ItemDBRow = G2U._Item_DB.GetRow( ItemCode );
		
		if( _ItemDBRow != null )
			_Return = true;
		
		return _Return;
	}
	
	public void SetMessageData( MessageData MessageData )
	{
		_GetBtn.SetActive( true );
		
		_MyMessageData = MessageData;
		if( CheckItemInDB( _MyMessageData._ItemData._ItemCode ) == false ) // 아이템이 DB에서 제거되어 있을 때
		{
			// Removed from UserMgr's list while MessageUI.ShowList loops over its own copy, so
			// that loop is unaffected.
			UserMgr.Singleton._MessageList.Remove( _MyMessageData );
			MessageIcon.Singleton.ReloadMessageCount();
			_Err.SetActive( true );
			return;
		}
		
		ShowMessageInfo();
	}
	
	void ShowMessageInfo()
	{
		if( _MyMessageData._Type == MyMessageType.Item )
		{
			ItemData _ItemData = _MyMessageData._ItemData;
			
			GameObject _Icon = SimpleScript.MakeObjectWithParent( "Item/ItemICon", _ItemPos );
			
			ItemIcon _ItemIcon = _Icon.GetComponent<ItemIcon>();
			_ItemIcon.SetItemIconWithItemData( MyItemIconType.SpriteWithCount, _ItemData, ( int )_MyMessageData._Count );
			_ItemIcon.HideBuffSprite();

			_Text.text = MyUtil.GetItemName( _ItemData );
		}
	}
	
	public void TouchItemInfo()
	{
		GameObject _ItemInfo = SimpleScript.MakeObjectWithParent( "UI/Lobby/ItemInfoUI", MyUtil.GetMainUI() );
		ItemInfoUI _ItemInfoUI = _ItemInfo.GetComponent<ItemInfoUI>();
		
		_ItemInfoUI.SetItemData( _MyMessageData._ItemData );
	}
	
	public void TouchGetBtn()
	{
		if( _MyMessageData._Type == MyMessageType.Item )
		{
			// A null result means the item could not be added; the message stays in the list and
			// an alert is shown.
			ItemData _ItemData = UserMgr.Singleton.AddItemToInventory( _MyMessageData._ItemData, ( int )_MyMessageData._Count );
			if( _ItemData == null )
			{
				MyUtil.ShowAlertWithLocalizeKey( AlertType.Red, "MessageErr_01" );
				return;
			}
			
			SimpleScript.MakeObjectWithParent( "Effect/LobbyScene/WhiteEffect_02", LobbyMainUI.Singleton._MainUI );
			
			UserMgr.Singleton._MessageList.Remove( _MyMessageData );
			
			// Finds the owning MessageUI by searching up the parent chain.
			MessageUI _MessageUI = gameObject.GetComponentInParent<MessageUI>();
			
			// The row is deactivated rather than destroyed, and AllGetMessage skips inactive rows,
			// so a claimed message is not claimed twice.
			gameObject.SetActive( false );
			_MessageUI._List.GetComponent<UIGrid>().Reposition();
			
			_MessageUI.CheckNoMessage();
			MessageIcon.Singleton.ReloadMessageCount();
			
			MyAudioMgr.instance.PlaySound( "GetItem" );
			
			UserMgr.Singleton.SaveUserData();
		}
	}
}
