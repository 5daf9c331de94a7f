/*
 * Button handlers shared by the lobby, blacksmith and gacha scenes. Start takes the _MainUI root
 * from whichever scene singleton exists, checking them in order so that a later one wins. MakeUI
 * toggles a panel under that root. The message and inventory handlers create their panels once and
 * reactivate them on later presses.
 */
using UnityEngine;

public class MainBtn : MonoBehaviour 
{
	GameObject _MainUI = null;
	
	void Start()
	{
		if( LobbyMainUI.Singleton != null )
		{
			_MainUI = LobbyMainUI.Singleton._MainUI;
		}
		if( BlackSmithUI.Singleton != null )
		{
			_MainUI = BlackSmithUI.Singleton._MainUI;
		}
		if( GachaMainUI.Singleton != null )
		{
			_MainUI = GachaMainUI.Singleton._MainUI;
		}
	}

	public void ShowMyMessageUI()
	{
		// Cached on LobbyMainUI so later presses reuse the same panel instead of creating another.
		if( LobbyMainUI.Singleton._MyMessageUI == null )
		{
			LobbyMainUI.Singleton._MyMessageUI = 
					SimpleScript.MakeObjectWithParent( "UI/Lobby/MessageUI/MessageUI", MyUtil.GetMainUI() );
		}
		else
		{
			LobbyMainUI.Singleton._MyMessageUI.SetActive( true );
		}
	}
	
	public void ShowMyInventory()
	{
		if( LobbyMainUI.Singleton._MyInventory == null )
		{
			LobbyMainUI.Singleton._MyInventory = 
					SimpleScript.MakeObjectWithParent( "UI/Lobby/MyInventoryUI/MyInventory_UI", MyUtil.GetMainUI() );
		}
		else
		{
			LobbyMainUI.Singleton._MyInventory.SetActive( true );
		}
	}
	
	public void TouchBlackSmithBtn()
	{
		SimpleScript.LoadSceneWithLoading( "BlackSmithScene" );
	}
	
	public void MakeUI( GameObject sender )
	{
		if( BlackSmithUI.Singleton != null )
		{
			BlackSmithUI.Singleton.ResetPositionBGCam();
		}
		
		// If SimpleScript.FindString matches the first child's name against the sender's name, the
		// press closes the open panels and returns. Otherwise the sender prefab is added under
		// _MainUI.
		if( _MainUI.transform.childCount != 0 )
		{
			string _Name = _MainUI.transform.GetChild( 0 ).name;
			if( SimpleScript.FindString( _Name, sender.name ) == true )
			{
				// i holds the starting child count, and Destroy takes effect at the end of the
				// frame, so the child indices stay valid during the loop.
				for( int i = _MainUI.transform.childCount, j = 0; j < i; j++ )
				{
					Transform _Child = _MainUI.transform.GetChild( j );
					if( _Child.GetComponent<MyInventoryUI>() != null )
						continue;
					
					Destroy( _Child.gameObject );
				}
				NGUITools.DestroyChildren( _MainUI.transform );
				return;
			}
		}
		SimpleScript.MakeObjectWithParent( sender, _MainUI );
	}

	public void GoToLobby()
	{
		// Set before loading so the next lobby's Awake plays the fade-in.
		LobbyMainUI._FadeIn = true;
		SimpleScript.LoadSceneWithLoading( "LobbyScene" );
	}
	
	public void ShowEquipmentGachaUI()
	{
		NGUITools.DestroyChildren( _MainUI.transform );
		SimpleScript.MakeObjectWithParent( "UI/Gacha/GachaMenuUI", _MainUI );
	}
}
