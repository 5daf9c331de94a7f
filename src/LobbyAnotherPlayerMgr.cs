/*
 * Fills the lobby with other players' characters fetched from a server, and uploads the local
 * player's current character only when the static _Check flag was already set by an earlier Start.
 * GetLobbyPlayer posts a country code and a count to one of two endpoints. It splits the reply
 * into '@'-separated rows, unzips and deserializes each row's payload into a ServerPlayer, and
 * drops the local user's own entry. MakePlayer then spawns each kept player as a sprite character
 * that wanders between _PosList points, with a touch button placed under LobbyMainUI. Because
 * _Check is static, it is shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class LobbyAnotherPlayerMgr : MonoBehaviour
{
	/// <summary>
	/// Waypoints passed to each spawned character's LobbyCharAutoMove; every character receives
	/// this same array reference.
	/// </summary>
	public Transform[] _PosList = null;
	
	void Start()
	{
		// The fetch runs on every Start, but the upload below is skipped on the first Start, so a
		// first lobby visit only reads other players.
		StartCoroutine( "GetLobbyPlayer" );
		if( _Check == false )
		{
			_Check = true;
		}
		else 
		{
			StartCoroutine( "SetMyLobbyPlayerToServer" );	
		}
	}
	
	/// <summary>
	/// Random.Range(0,5) returns 0 to 4, so four calls in five use the general list with the
	/// unique-point filter, and one in five uses the unique-point list with no filter. Nothing is
	/// spawned until the whole reply has been parsed.
	/// </summary>
	IEnumerator GetLobbyPlayer()
	{
		List<ServerPlayer> _PlayerList = new List<ServerPlayer>();
		
		if( Random.Range( 0, 5 ) != 0 )
		{
			int _Count = 4;
			
			string _Url = "https://lobby.example/IB/Get_LobbyPlayer_01.php";
			WWWForm _WwwForm = new WWWForm();
			_WwwForm.AddField( "countryCode", MyUtil.GetCountryCode() );
			_WwwForm.AddField( "count", _Count );
			WWW _Www = new WWW( _Url, _WwwForm );
			yield return _Www;
			// Read after the request completes, so it reflects the character data at that moment.
			float _MyUniquePoint = MyUtil.GetCurrentCharDataUniquePoint();
			if( _Www.error == null )
			{
				string _ReturnStr = _Www.text;
				_ReturnStr = _ReturnStr.Trim();
				// An empty reply ends the coroutine before the spawn loop, so nothing appears.
				if( _ReturnStr.Equals( string.Empty ) == true )
					yield break;
				
				string[] _ReturnStrArr = _ReturnStr.Split( '@' );
				// Shuffled so players are spawned in a different order on each visit.
				SimpleScript.ShuffleArray( _ReturnStrArr );
				
				for( int i = 0; i < _ReturnStrArr.Length; i++ )
				{
					// Only the text between the first and second '$' of a row is used, as the
					// zipped JSON payload.
					string _RowData = _ReturnStrArr[ i ].Split( '$' )[ 1 ];
					ServerPlayer _ServerPlayerData = JsonReader.Deserialize<ServerPlayer>( Zipper.UnzipString( _RowData ) );
					if( _ServerPlayerData._UniqueID.Equals( (string)UserMgr.Singleton._UniqueId ) == true )
						continue;
					
					float _ThierUniquePoint = MyUtil.GetUniquePointWithServerPlayer( _ServerPlayerData );
					// Players above half the local unique point are always kept, and weaker ones
					// get a one-in-two chance. With a local point of 100, a player at 60 is kept,
					// while one at 50 or 40 is kept only if Random.Range(0,2) returns 0.
					if( _MyUniquePoint * 0.5f < _ThierUniquePoint )
						_PlayerList.Add( _ServerPlayerData );
					else if( Random.Range( 0, 2 ) == 0 )
					{
						_PlayerList.Add( _ServerPlayerData );
					}
				}
			}
		}
		else 
		{
			int _Count = 4;
			
			string _Url = "https://lobby.example/IB/Get_LobbyPlayer_UniquePoint_01.php";
			WWWForm _WwwForm = new WWWForm();
			_WwwForm.AddField( "countryCode", MyUtil.GetCountryCode() );
			_WwwForm.AddField( "count", _Count );
			WWW _Www = new WWW( _Url, _WwwForm );
			yield return _Www;
			float _MyUniquePoint = MyUtil.GetCurrentCharDataUniquePoint();
			if( _Www.error == null )
			{
				string _ReturnStr = _Www.text;
				_ReturnStr = _ReturnStr.Trim();
				if( _ReturnStr.Equals( string.Empty ) == true )
					yield break;
				
				string[] _ReturnStrArr = _ReturnStr.Split( '@' );
				SimpleScript.ShuffleArray( _ReturnStrArr );
				
				for( int i = 0; i < _ReturnStrArr.Length; i++ )
				{
					string _RowData = _ReturnStrArr[ i ].Split( '$' )[ 1 ];
					ServerPlayer _ServerPlayerData = JsonReader.Deserialize<ServerPlayer>( Zipper.UnzipString( _RowData ) );
					// Same self-filter as the other branch, but every other row is kept.
					if( _ServerPlayerData._UniqueID.Equals( (string)UserMgr.Singleton._UniqueId ) == true )
						continue;
					
					_PlayerList.Add( _ServerPlayerData );
				}
			}
		}
		
		
		// On a network error _PlayerList stays empty, so this loop spawns nothing.
		for( int i = 0; i < _PlayerList.Count; i++ )
		{
			MakePlayer( _PlayerList[ i ] );
		}
	}
	
	/// <summary>
	/// Builds a display-only character from server data: a prefab chosen by SkinCode, a random
	/// horizontal flip, the passive data, each non-null equipment item, attacks stopped, wandering
	/// with a 5 s base move time, and a touch button.
	/// </summary>
	void MakePlayer( ServerPlayer PlayerData )
	{
		GameObject _MyChar = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + PlayerData.SkinCode, gameObject );
		if( SimpleScript.CheckProbability( 50 ) == true )
			_MyChar.transform.localScale = new Vector3( -1, 1, 1 );
		
		Player _Player = _MyChar.GetComponent<Player>();
		_Player.SetJustSprite();
		CharData _CharData = new CharData();
		// The passive is stored in the form returned by GetEncryption.
		_CharData._PassiveData = PlayerData.Passive.GetEncryption();
		_Player.SetCharDataWithCharType( _CharData, MyCharType.Player );

		// The same -90 x rotation is given to the lobby characters made by LobbyCharMgr and
		// LobbyPeopleMgr.
		_MyChar.transform.localEulerAngles = new Vector3( -90, 0, 0 );
		
		// 장비 입히기
		for( int j = 0; j < PlayerData.EquipItemData.Count; j++ )
		{
			if( PlayerData.EquipItemData[ j ] != null )
			{
				_Player.SetCustomEquipment( PlayerData.EquipItemData[ j ].ItemCode );
			}
		}
		
		_Player._AtkStop = true;
		
		LobbyCharAutoMove _LCAM = _MyChar.AddComponent<LobbyCharAutoMove>();
		_LCAM.SetPosListWithMoveTime( _PosList, 5.0f );

		MakeTouchBtn( _MyChar, PlayerData );
	}
	
	/// <summary>
	/// The button lives in the lobby UI rather than on the character. It follows Target through
	/// SetWorldPostionToUIScreenScript and carries PlayerData for its TouchAnotherChar handler.
	/// </summary>
	void MakeTouchBtn( GameObject Target, ServerPlayer PlayerData )
	{
		GameObject _TouchBtn = SimpleScript.MakeObjectWithParent( "UI/Lobby/TouchAnotherChar", LobbyMainUI.Singleton.gameObject );
		_TouchBtn.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget( Target );
		_TouchBtn.GetComponent<TouchAnotherChar>().SetServerPlayer( PlayerData );
	}
	
	/// <summary>
	/// Static, so its value is shared by every instance and outlives any one of them; Start changes
	/// it from false to true once.
	/// </summary>
	static public bool _Check = false;
	/// <summary>
	/// Waits one second, then posts the nick, the id, the unique point and a zipped JSON of the
	/// current ServerPlayer. The response is never read.
	/// </summary>
	IEnumerator SetMyLobbyPlayerToServer()
	{
		yield return new WaitForSeconds( 1.0f );
		
		string _Url = "https://lobby.example/IB/Set_LobbyPlayer_01.php";
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField( "countryCode", MyUtil.GetCountryCode() );
		_WwwForm.AddField( "nick", UserMgr.Singleton._Nick );
		_WwwForm.AddField( "uniqueID", UserMgr.Singleton._UniqueId );
		_WwwForm.AddField( "uniquePoint", MyUtil.GetCurrentCharDataUniquePoint().ToString() );
		_WwwForm.AddField( "playerData", Zipper.ZipString( JsonWriter.Serialize( MyUtil.GetCurrentMyServerPlayer() ) ) );
		
		WWW _www = new WWW( _Url, _WwwForm );
		yield return _www;
	}
};
