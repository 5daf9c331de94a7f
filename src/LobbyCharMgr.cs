/*
 * Spawns the local player's character in the lobby as a wandering sprite with its equipment
 * hidden. ReloadCharObj destroys that character and reruns Start, which rebuilds it from the
 * current character data.
 */
using UnityEngine;
using System.Collections;

public class LobbyCharMgr : MyClass
{
	public Transform[] _PosList = null;
	
	GameObject _Char = null;

	IEnumerator Start()
	{
		// Waits one frame before checking UserMgr, and ends setup quietly if UserMgr is still
		// null.
		yield return null;
		if( UserMgr.Singleton == null )
			yield break;
		
		CharData _CharData = MyUtil.GetCurrentCharData();
		string _CharCode = _CharData.GetCharCode();
		
		_Char = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + _CharCode, _gameObject );
		Player _Player = _Char.GetComponent<Player>();
		_Player.SetJustSprite();
		_Player.HideEquipItem();
		_Player._AtkStop = true;
		_Char.transform.localEulerAngles = new Vector3( -90, 0, 0 );
		

		LobbyCharAutoMove _LCAM = _Char.AddComponent<LobbyCharAutoMove>();
		// A 0.5 base move time gives legs of 1.5 to 2 seconds, quicker than the 5 used for the
		// other lobby characters.
		_LCAM.SetPosListWithMoveTime( _PosList, 0.5f );
	}
	
	public void ReloadCharObj()
	{
		Destroy( _Char );
		StartCoroutine( "Start" );
	}
};
