/*
 * Builds a league match: it downloads a healing-potion list and a pool of opponent records from a
 * game server, spawns the local player and then, by league mode, up to three more characters at
 * spawn points taken from this object's children, and finally runs a countdown that releases
 * everyone. Start fixes the order: both downloads finish before any character is made, so
 * _SaveTableNum and _LeaguePlayerList are filled first. Every spawned character passes through
 * SetPVPBalance for stat scaling and SetRandomPos, which uses up one spawn point each. After
 * spawning, SetMyPlayerData adds the local player's own record to the pool and uploads a shuffled
 * pool of at most ten back to the server, keyed by the table number from the download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Google2u;
using JsonFx.Json;

public class PlayerMaker : MyClass {

	/// <summary>
	/// Table number taken from the first '$'-separated field of the opponent download; stays null
	/// if the request fails, and is sent back as the "level" field on upload.
	/// </summary>
	private string _SaveTableNum;

	[HideInInspector]
	public List<Transform> _PositionList = new List<Transform>();

	/// <summary>
	/// Opponent pool; empty until the download replaces it with the deserialized server list.
	/// </summary>
	private LeaguePlayerList _LeaguePlayerList = new LeaguePlayerList();

	/// <summary>
	/// Spawn points are gathered in Awake so the list is complete before Start spawns anyone.
	/// </summary>
	protected void Awake() {
		MainUIMgr.Singleton.ShowLeagueLoading();
		for ( int i = 0 ; i < _transform.childCount ; i++ ) {
			_PositionList.Add( _transform.GetChild( i ) );
		}
	}

	private IEnumerator Start() {
		yield return StartCoroutine( "GetEquipHpPotionList" ); // 장착 가능 포션 리스트 불러오기
		yield return StartCoroutine( "GetLeaguePlayerList" );
		// A failed request leaves no opponents: back to the league screen.
		if ( _SaveTableNum == null && CustomData._ClonePVP == false ) {
			SimpleScript.LoadScene( "LeagueScene" );
			yield break;
		}
		// The local player is made first, so it claims a spawn point and the first slot in
		// MainSceneMgr's player list before the opponents do.
		MakeMyPlayer();
		MakeAnotherPlayer();
		// Countdown and upload run side by side; the match start does not wait for the upload.
		StartCoroutine( "ShowLeagueCountDown" );
		StartCoroutine( "SetMyPlayerData" );
	}

	/// <summary>
	/// Posts the player's league level and country code; the reply is expected as
	/// "tableNumber$zippedJson".
	/// </summary>
	private IEnumerator GetLeaguePlayerList() {
		string _Url = "https://game-server.example/IB/Get_PVP_Player_01.php";
		WWWForm _wwwForm = new WWWForm();
		_wwwForm.AddField ( "level" , UserMgr.Singleton._MyLeagueData._Lv.ToString() );
		_wwwForm.AddField ( "countryCode" , MyUtil.GetCountryCode() );
		
		WWW _www = new WWW( _Url , _wwwForm );
		yield return _www;
		
		if ( _www.error == null ) {
			string _Data = _www.text.Trim();
			
			_SaveTableNum = _Data.Split ( new char[1] { '$' } )[0]; // _Data split
			_SaveTableNum = _SaveTableNum.Trim();
			
			string _ZipData = _Data.Split ( new char[1] { '$' } )[1]; // _Data split
			
			_LeaguePlayerList = JsonReader.Deserialize<LeaguePlayerList>( Zipper.UnzipString( _ZipData ) );
			
			// Drops records whose nickname matches the local player, but only while the pool still
			// holds ten or more; a smaller pool is kept as it came.
			for ( int i = 0 ; i < _LeaguePlayerList.List.Count ; i++ ) {
				if ( _LeaguePlayerList.List.Count < 10 ) break;
				if ( _LeaguePlayerList.List[i].Nick.Equals( UserMgr.Singleton._Nick ) ) {
					_LeaguePlayerList.List.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// In clone mode nothing is uploaded.
	/// </summary>
	private IEnumerator SetMyPlayerData() {
		if ( CustomData._ClonePVP == true ) { // PVP
			yield break;
		}
		
		ServerPlayer _ServerPlayer = MyUtil.GetCurrentMyServerPlayer();
		// The local player's own record joins the pool, so later matches can draw it as an
		// opponent.
		_LeaguePlayerList.List.Add( _ServerPlayer );
		
		SimpleScript.ShuffleList( _LeaguePlayerList.List );
		
		// With 13 entries after shuffling, RemoveRange(10, 3) keeps the first ten.
		if ( _LeaguePlayerList.List.Count > 10 ) {
			_LeaguePlayerList.List.RemoveRange ( 10 , _LeaguePlayerList.List.Count - 10 );
		}
		
		string _Url = "https://game-server.example/IB/Set_Pvp_Player_01.php";
		string _Data = JsonWriter.Serialize( _LeaguePlayerList );
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField ( "playerData" , Zipper.ZipString( _Data ) );
		_WwwForm.AddField ( "countryCode" , MyUtil.GetCountryCode() );
		_WwwForm.AddField ( "level" , _SaveTableNum );
		
		WWW _www = new WWW( _Url , _WwwForm );
		yield return _www;
	}

	/// <summary>
	/// Appends each comma-separated entry of the downloaded list to MainSceneMgr's potion list,
	/// then, if the user has equipped potions, joins them and posts them as the new content of that
	/// same text file.
	/// </summary>
	private IEnumerator GetEquipHpPotionList() {
		string _Url = "https://game-server.example/IB/TXT/League_HpPotion_List.txt";
		WWW _www = new WWW( _Url );
		yield return _www;
		
		if ( _www.error == null ) {
			string[] _StrArr = _www.text.Split(',');
			for ( int i = 0 ; i < _StrArr.Length ; i++ ) {
				MainSceneMgr.Singleton._LeagueHpPotionList.Add( _StrArr[i] );
			}
		}
		
		if ( UserMgr.Singleton._EquipHpPostionList.Count == 0 ) {
			yield break;
		}
		
		string _Result = string.Empty;
		for ( int i = 0 ; i < UserMgr.Singleton._EquipHpPostionList.Count ; i++ ) {
			_Result = _Result + "," + UserMgr.Singleton._EquipHpPostionList[i];
		}
		_Result = _Result.Remove( 0 , 1 );
		
		_Url = "https://game-server.example/IB/set_text.php";
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField ( "file" , "TXT/League_HpPotion_List.txt" );
		_WwwForm.AddField ( "data" , _Result );
		
		// The request is started and the coroutine ends without waiting for it.
		_www = new WWW( _Url , _WwwForm );
	}

	/// <summary>
	/// Timeline: three seconds of loading screen, then the countdown UI, three more seconds, then
	/// every player gets _Go and, in shuffled order, has attacks released one at a time after a
	/// random 0.01 to 0.5 second delay each.
	/// </summary>
	private IEnumerator ShowLeagueCountDown() {
		yield return new WaitForSeconds( 3.0f );
		
		MainUIMgr.Singleton.HideLeagueLoading();
		
		MainSceneMgr.Singleton.StartCoroutine( "SetLateTime" );
		
		SimpleScript.MakeObjectWithParent( "UI/League/LeagueCount" , MyUtil.GetMainUI() );
		yield return new WaitForSeconds( 3.0f );
		for ( int i = 0 ; i < MainSceneMgr.Singleton._PlayerList.Count ; i++ ) {
			MainSceneMgr.Singleton._PlayerList[i]._Go = true;
		}
		SimpleScript.ShuffleList( MainSceneMgr.Singleton._PlayerList );
		for ( int i = 0 ; i < MainSceneMgr.Singleton._PlayerList.Count ; i++ ) {
			yield return new WaitForSeconds( Random.Range( 0.01f , 0.5f ) );
			MainSceneMgr.Singleton._PlayerList[i]._AtkStop = false;
		}
	}

	private void MakeMyPlayer() {
		CharData _CharData = MyUtil.GetCurrentCharData();
		
		SetPVPBalance( _CharData );
		
		Transform _MyChar = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + _CharData.GetCharCode() ).transform;
		MainSceneMgr.Singleton._MyChar = _MyChar;
		
		SetRandomPos( _MyChar );
		
		Player _Player = _MyChar.GetComponent<Player>();
		_Player._JustSprite = false;
		_Player.SetCharDataWithCharType( _CharData , MyCharType.Player );
		_Player.SetTopViewAngle();
		// Only the local character gets MyController; other characters are driven through SetAI.
		_MyChar.gameObject.AddComponent<MyController>();
		_Player.SetRandomBodyAngle();
		
		MainSceneMgr.Singleton._PlayerList.Add( _Player );
		
		// _AtkStop true together with _Go false holds the character until ShowLeagueCountDown
		// releases it.
		_Player._AtkStop = true;
		
		// Needs a scene object named "PlayerCam" carrying an AutoCam component.
		GameObject _PlayerCam = GameObject.Find( "PlayerCam" );
		UnityStandardAssets.Cameras.AutoCam _AutoCam = _PlayerCam.GetComponent<UnityStandardAssets.Cameras.AutoCam>();
		_AutoCam.transform.position = _MyChar.position;
		_AutoCam.SetTarget( _MyChar );
		
		_Player._Go = false;
		
		_Player.MakeCharHpWithName( "Hp_Red" , UserMgr.Singleton._Nick , "UI/Char_Info" , false );
		_Player._CharInfoUI.SetTitile( UserMgr.Singleton._MyLeagueData._TitleCode );
	}

	/// <summary>
	/// Scales stats by config multipliers: index 2 for HP (applied to MyUtil.GetMaxHP, and also
	/// stored as the passive max HP), index 0 for ATK and IncATK, index 1 for DEF and IncDEF. With
	/// an HP multiplier of 0.5, a max HP of 1000 becomes 500 in both fields.
	/// </summary>
	private void SetPVPBalance( CharData sender ) {
		sender._HP = SimpleScript.ConvertInt( MyUtil.GetMaxHP( sender ) * MyUtil.GetConfigDB()._Pvp_Balance[2] );
		sender._PassiveData._MaxHP = sender._HP;
		sender._PassiveData._ATK = SimpleScript.ConvertInt( sender._PassiveData._ATK * MyUtil.GetConfigDB()._Pvp_Balance[0] );
		sender._PassiveData._IncATK = SimpleScript.ConvertInt( sender._PassiveData._IncATK * MyUtil.GetConfigDB()._Pvp_Balance[0] );
		sender._PassiveData._DEF = SimpleScript.ConvertInt( sender._PassiveData._DEF * MyUtil.GetConfigDB()._Pvp_Balance[1] );
		sender._PassiveData._IncDEF = SimpleScript.ConvertInt( sender._PassiveData._IncDEF * MyUtil.GetConfigDB()._Pvp_Balance[1] );
	}

	/// <summary>
	/// Copies a random remaining point's position, sets y to 0, jitters x and z by up to one unit
	/// each way, then removes the point. With no points left, Random.Range(0, 0) returns 0 and the
	/// index lookup throws.
	/// </summary>
	private void SetRandomPos( Transform sender ) {
		int i = Random.Range ( 0 , _PositionList.Count );
		Transform _PosTrans = _PositionList[i];
		sender.position = _PosTrans.position;
		Vector3 _Pos = sender.position;
		_Pos.y = 0;
		_Pos.x += Random.Range( -1.0f , 1.0f );
		_Pos.z += Random.Range( -1.0f , 1.0f );
		
		sender.position = _Pos;
		_PositionList.RemoveAt( i );
	}

	/// <summary>
	/// Only the three listed league modes spawn anyone; any other mode adds no characters.
	/// </summary>
	public void MakeAnotherPlayer() {
		/// 1:1
		if ( MainSceneMgr._StageData._LeagueMode == MyLeagueMode.OneVsOne ) {
			ServerPlayer _ServerPlayer = null;
			if ( CustomData._ClonePVP == true ) { // PVP
				_ServerPlayer = MyUtil.GetServerPlayerWithCharDataIndex(1);
				_ServerPlayer.Nick = "양평";
			} else {
				// A random pool entry is chosen; the pool must not be empty here.
				_ServerPlayer = _LeaguePlayerList.List[ Random.Range ( 0 , _LeaguePlayerList.List.Count ) ];
			}
			
			CharData _AnotherData = new CharData();
			// Opponent stats come only from the record's passive data on a fresh CharData, then
			// get the same PvP scaling as the local player.
			_AnotherData._PassiveData = _ServerPlayer.Passive.GetEncryption();
			SetPVPBalance( _AnotherData );
			
			Transform _Another = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + _ServerPlayer.SkinCode ).transform;
			SetRandomPos( _Another );
			
			Player _Player = _Another.GetComponent<Player>();
			for ( int i = 0 ; i < _ServerPlayer.EquipItemData.Count ; i++ ) {
				_Player.SetCustomEquipment( _ServerPlayer.EquipItemData[i].ItemCode );
			}

			_Player._JustSprite = false;
			_Player.SetCharDataWithCharType( _AnotherData , MyCharType.Monster );
			_Player.SetTopViewAngle();

			MainSceneMgr.Singleton._PlayerList.Add( _Player );
			
			_Player.SetAI();
			
			_Player._AtkStop = true;
			_Player._Go = false;
			
			_Player.MakeCharHpWithName( "Hp_Blue" , _ServerPlayer.Nick , "UI/Char_Info" , false );
			_Player._CharInfoUI.SetTitile( _ServerPlayer.TitleCode );
		}

		else if ( MainSceneMgr._StageData._LeagueMode == MyLeagueMode.FreeForAll ) {
			// Free-for-all takes the first three entries after shuffling, so the pool needs at
			// least three; each gets the FreeForAll type instead of Monster.
			SimpleScript.ShuffleList( _LeaguePlayerList.List );
			for ( int i = 0 ; i < 3 ; i++ ) {
				ServerPlayer _ServerPlayer = null;
				if ( CustomData._ClonePVP == true ) { // PVP
					_ServerPlayer = MyUtil.GetServerPlayerWithCharDataIndex(1);
					_ServerPlayer.Nick = "양평";
				} else {
					_ServerPlayer = _LeaguePlayerList.List[i];
				}
			
				CharData _AnotherData = new CharData();
				_AnotherData._PassiveData = _ServerPlayer.Passive.GetEncryption();
				SetPVPBalance( _AnotherData );

				Transform _Another = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + _ServerPlayer.SkinCode ).transform;
				SetRandomPos( _Another );
			
				Player _Player = _Another.GetComponent<Player>();
				for ( int j = 0 ; j < _ServerPlayer.EquipItemData.Count ; j++ ) {
					_Player.SetCustomEquipment( _ServerPlayer.EquipItemData[j].ItemCode );
				}

				_Player.SetCharDataWithCharType( _AnotherData , MyCharType.FreeForAll );
				_Player.SetTopViewAngle();
			
				MainSceneMgr.Singleton._PlayerList.Add( _Player );
				
				_Player.SetAI();
			
				_Player._AtkStop = true;
				_Player._Go = false;
			
				_Player.MakeCharHpWithName( "Hp_Blue" , _ServerPlayer.Nick , "UI/Char_Info" , false );
				_Player._CharInfoUI.SetTitile( _ServerPlayer.TitleCode );
			}
		} else if ( MainSceneMgr._StageData._LeagueMode == MyLeagueMode.TwoVsTwo ) {
			SimpleScript.ShuffleList( _LeaguePlayerList.List );
			// The teammate takes index 0 and the opponents indices 1 and 2, so no record is used
			// twice; the pool needs at least three entries, and MakeMyTeamPlayer reads it even in
			// clone mode.
			MakeMyTeamPlayer( 1 );
			for ( int i = 0 ; i < 2 ; i++ ) {
				ServerPlayer _ServerPlayer = null;
				if ( CustomData._ClonePVP == true ) { // PVP
					_ServerPlayer = MyUtil.GetServerPlayerWithCharDataIndex(1);
					_ServerPlayer.Nick = "양평";
				} else {
					_ServerPlayer = _LeaguePlayerList.List[i+1];
				}
			
				CharData _AnotherData = new CharData();
				_AnotherData._PassiveData = _ServerPlayer.Passive.GetEncryption();
				SetPVPBalance( _AnotherData );
				
				Transform _Another = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + _ServerPlayer.SkinCode ).transform;
				SetRandomPos( _Another );
			
				Player _Player = _Another.GetComponent<Player>();
				for ( int j = 0 ; j < _ServerPlayer.EquipItemData.Count ; j++ ) {
					_Player.SetCustomEquipment( _ServerPlayer.EquipItemData[j].ItemCode );
				}

				_Player.SetCharDataWithCharType( _AnotherData , MyCharType.Monster );

				_Player.SetTopViewAngle();
			
				MainSceneMgr.Singleton._PlayerList.Add( _Player );
				
				_Player.SetAI();
			
				_Player._AtkStop = true;
				_Player._Go = false;
				
				_Player.MakeCharHpWithName( "Hp_Blue" , _ServerPlayer.Nick , "UI/Char_Info" , false );
				_Player._CharInfoUI.SetTitile( _ServerPlayer.TitleCode );
			}
		}
	}

	/// <summary>
	/// Teammates come from the front of the pool and get the Player type with AI and bullet
	/// dodging, a red health bar and true as the last MakeCharHpWithName argument, unlike
	/// opponents.
	/// </summary>
	private void MakeMyTeamPlayer( int Count ) {
		for ( int i = 0 ; i < Count ; i++ ) {
			ServerPlayer _ServerPlayer = _LeaguePlayerList.List[i];
			
			CharData _TeamData = new CharData();
			_TeamData._PassiveData = _ServerPlayer.Passive.GetEncryption();
			SetPVPBalance( _TeamData );

			Transform _Another = SimpleScript.MakeObjectWithParent( "Character/MyChar/" + _ServerPlayer.SkinCode ).transform;
			SetRandomPos( _Another );
			
			Player _Player = _Another.GetComponent<Player>();
			for ( int j = 0 ; j < _ServerPlayer.EquipItemData.Count ; j++ ) {
				_Player.SetCustomEquipment( _ServerPlayer.EquipItemData[j].ItemCode );
			}

			_Player.SetCharDataWithCharType( _TeamData , MyCharType.Player );

			_Player.SetTopViewAngle();
			
			MainSceneMgr.Singleton._PlayerList.Add( _Player );
			
			_Player.SetAI();
			
			_Player._AI._DodgeBullet = true;
			_Player._AtkStop = true;
			_Player._Go = false;
			
			_Player.MakeCharHpWithName( "Hp_Red" , _ServerPlayer.Nick , "UI/Char_Info" , true );
			_Player._CharInfoUI.SetTitile( _ServerPlayer.TitleCode );
		}
	}
}
