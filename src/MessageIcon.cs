/*
 * Shows the pending-message count on the lobby's message icon, through a static Singleton so the
 * message screens can refresh it after changing the list.
 */
using UnityEngine;

public class MessageIcon : MonoBehaviour 
{
	static public MessageIcon Singleton = null;
	
	public GameObject _MessgeCountObj = null;
	public Animator _Ani = null;
	public GameObject _AlertEffect = null;
	
	UILabel _MessageCount = null;
	
	void Awake()
	{
		Singleton = this;
	}

	void Start()
	{
		ReloadMessageCount();
	}
	
	public void ReloadMessageCount()
	{
		// Does nothing while a DungeonUI instance exists.
		if( DungeonUI.Singleton != null )
			return;
		
		if( UserMgr.Singleton._MessageList.Count == 0 )
		{
			_MessgeCountObj.SetActive( false );
			_Ani.enabled = false;
			_Ani.transform.localEulerAngles = Vector3.zero;
		}
		else 
		{
			
			_MessageCount = _MessgeCountObj.GetComponentInChildren<UILabel>();
			// "n0" adds group separators in the current culture, so 1200 can show as 1,200.
			_MessageCount.text = UserMgr.Singleton._MessageList.Count.ToString( "n0" );
			
			_MessgeCountObj.SetActive( true );
			_Ani.enabled = true;
			// Turning the effect off and then on restarts it on every refresh.
			_AlertEffect.SetActive( false );
			_AlertEffect.SetActive( true );
		}
	}
}
