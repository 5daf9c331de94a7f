/*
 * Lobby button handlers that each open a UI prefab; the quest-board and world-map handlers first
 * hide the detail button last toggled by ShowMasterDetailBoard.
 */
using UnityEngine;

public class LobbyBtn : MonoBehaviour 
{
	GameObject _MasterDetailBtn = null;
	
	void Start()
	{
	}
	
	public void ShowQuestBoard()
	{
		// _MasterDetailBtn is only set by ShowMasterDetailBoard, so it may still be null if that was never
		// called first.
		if( _MasterDetailBtn != null )
			_MasterDetailBtn.SetActive( false );
		SimpleScript.MakeObjectWithParent( "UI/Lobby/DeliveryBoard/DeliveryBoard_UI", LobbyMainUI.Singleton._MainUI );
	}
	
	public void ShowMasterDetailBoard( GameObject Sender )
	{
		// Looks up the sender's child named DetailBtn and toggles it, keeping the reference so the
		// other handlers can hide it later.
		_MasterDetailBtn = Sender.transform.FindChild( "DetailBtn" ).gameObject;
		_MasterDetailBtn.SetActive( !_MasterDetailBtn.activeSelf );
	}
	
	public void ShowPotalUI()
	{
		SimpleScript.MakeObjectWithParent( "UI/Lobby/PotalUI/PotalUI", MyUtil.GetMainUI() );
	}
	
	public void ShowWorldMapUI()
	{
		if( _MasterDetailBtn != null )
			_MasterDetailBtn.SetActive( false );
		SimpleScript.MakeObjectWithParent( "UI/Lobby/StageListUI/EquipPotionUI", LobbyMainUI.Singleton._MainUI );
	}
	
	public void ShowNoticeUI()
	{
		MyUtil.ShowAlertWithLocalizeKey( "test" );
	}
}
