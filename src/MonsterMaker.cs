/*
 * Spawns each wave's monsters at the child transforms of this object, which Awake gathers as spawn
 * points. MakeMonster reads the current stage row, picks the wave's mob codes and, by stage mode,
 * starts one of three coroutines: ShowMonster for Normal and Delivery, or the random spawners for
 * Dungeon and Infinity. Each coroutine takes distinct spawn points from GetRandomPosition and
 * instantiates the prefabs. It marks the last spawn as boss when the stage calls for it, and adds
 * every monster to MainSceneMgr's monster list before refreshing the on-screen count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Google2u;

public class MonsterMaker : MyClass {
	
	/// <summary>
	/// Parent that ShowMonster moves spawned monsters under; it is found by name in Awake, so a
	/// scene object called MobList must exist or reading its transform throws.
	/// </summary>
	private Transform _MobList;

	/// <summary>
	/// Spawn points, one per direct child in sibling order; GetRandomPosition returns indices into
	/// this list.
	/// </summary>
	[HideInInspector]
	public List<Transform> _PositionList = new List<Transform>();


	void Awake () {
		for ( int i = 0 ; i < _transform.childCount ; i++ ) {
			_PositionList.Add( _transform.GetChild( i ) );
		}
		_MobList = GameObject.Find( "MobList" ).transform;
	}

	/// ==========================================================
	/// MonsterMake
	/// ==========================================================
	public void MakeMonster() {
		string _StageCode = MainSceneMgr._StageData._StageCodeList[ MainSceneMgr._StageData._CurrentIndex ];
		Stage_DbRow _Stage_DbRow = G2U._Stage_DB.GetRow( _StageCode );
		
		List<string> _MobCodeList = new List<string>();
		// Wave 1 uses the first list and every other wave value uses the second; the list is
		// copied so that appends in Delivery mode leave the database row's list untouched.
		if ( MainSceneMgr.Singleton._Wave == 1 ) {
			_MobCodeList = new List<string>( _Stage_DbRow._Wave1_Mob_List );
		} else {
			_MobCodeList = new List<string>( _Stage_DbRow._Wave2_Mob_List );
		}
		
		// Any other mode value spawns nothing. Coroutines are started by name, so each string must
		// match a method name, and StartCoroutine passes the one argument through to it.
		switch ( MainSceneMgr._StageData._StageMode ) {
		case StageMode.Delivery:
			SetDeliveryModeMobCount( _MobCodeList );
			
			string _DeliveryCode = "Delivery_Lv_" + MainSceneMgr._StageData._DeliveryData._Level.ToString();
			Delivery_DbRow _Delivery_DbRow = G2U._Delivery_DB.GetRow( _DeliveryCode );
			
			CharData _CharData = MyUtil.GetCurrentCharData();
			int _MyLevel = _CharData._Level;
			
			MyMobData _MobData;
			_MobData = new MyMobData();
			_MobData.MobCodeList = _MobCodeList;
			// Level is the stage's base level plus the delivery row's flat increase plus the
			// player's level times _Add_UserLv passed through ConvertInt; e.g. base 10, increase 2
			// and a third term of 4 give level 16.
			_MobData.MobLv = _Stage_DbRow._Mob_Lv + _Delivery_DbRow._Inc_Level + SimpleScript.ConvertInt( _MyLevel * _Delivery_DbRow._Add_UserLv );
			
			StartCoroutine( "ShowMonster" , _MobData );
			break;
			
		case StageMode.Normal:
			MyMobData _MobData2;
			_MobData2 = new MyMobData();
			_MobData2.MobCodeList = _MobCodeList;
			_MobData2.MobLv = _Stage_DbRow._Mob_Lv;
			StartCoroutine( "ShowMonster" , _MobData2 );
			break;
			
		case StageMode.Dungeon:
			// Dungeon and Infinity do not use the list's order or length, only pick codes from it
			// at random.
			StartCoroutine( "ShowRandomDungeonMonster" , _MobCodeList );
			break;

		case StageMode.Infinity:
			StartCoroutine( "ShowRandomInfinityMonster" , _MobCodeList );
			break;
		}
	}
	
	/// <summary>
	/// Appends the first two codes again, so the list needs at least two entries; e.g. [A,B,C]
	/// becomes [A,B,C,A,B]. On a boss stage every copy of the original last code is removed and one
	/// is re-added at the end, giving [A,B,A,B,C], so the boss is the single final spawn.
	/// </summary>
	private void SetHellModeMobList( List<string> MobCodeList ) {
		string _LastMob = MobCodeList[ MobCodeList.Count - 1 ];
		int _AddCount = 2;
		for ( int i = 0 ; i < _AddCount ; i++ ) {
			MobCodeList.Add( MobCodeList[i] );
		}
		
		if ( MainSceneMgr.Singleton._StageType.Equals( "Boss" ) ) {
			for ( int i = MobCodeList.Count-1 ; i >= 0 ; i-- ) {
				if ( MobCodeList[i].Equals(_LastMob) ) {
					MobCodeList.RemoveAt(i);
				}
			}
			MobCodeList.Add( _LastMob );
		}
	}
	
	/// <summary>
	/// Same shape as SetHellModeMobList but appends _IncMonsterCount codes. Because the list grows
	/// while it is read, indices past the original end pick up copies just added, so codes cycle:
	/// [A,B] with a count of 3 gives [A,B,A,B,A]. An empty list throws on the last-code lookup.
	/// </summary>
	private void SetDeliveryModeMobCount( List<string> MobCodeList ) {
		string _DeliveryCode = "Delivery_Lv_" + MainSceneMgr._StageData._DeliveryData._Level.ToString();
		Delivery_DbRow _Delivery_DbRow = G2U._Delivery_DB.GetRow( _DeliveryCode );
		
		string _LastMob = MobCodeList[MobCodeList.Count - 1];
		for ( int i = 0 ; i < _Delivery_DbRow._IncMonsterCount ; i++ ) {
			MobCodeList.Add( MobCodeList[i] );
		}

		// All copies of the last code are pulled and one is put back at the end, so ShowMonster,
		// which treats the final entry as boss, spawns exactly one boss.
		if ( MainSceneMgr.Singleton._StageType.Equals( "Boss" ) ) {
			for ( int i = MobCodeList.Count-1 ; i >= 0 ; i-- ) {
				if ( MobCodeList[i].Equals(_LastMob) ) {
					MobCodeList.RemoveAt(i);
				}
			}
			MobCodeList.Add( _LastMob );
		}
	}

	/// ==========================================================
	/// 인피니티 데이터 셋팅 및 몬스터 생성
	/// ==========================================================
	public IEnumerator ShowRandomInfinityMonster( List<string> MobList ) {
		int _InfinityStageIndex = MainSceneMgr._StageData._InfinityStageIndex;
		// The count is drawn from the range text; the scene needs at least as many spawn points as
		// the largest count.
		int _MobCount = SimpleScript.RangeConvertToInt( "3~5" );
		List<int> _RandomPos = GetRandomPosition( _MobCount );
		yield return null;
		
		for ( int i = 0 ; i < _MobCount ; i++ ) {
			// Unity's integer Random.Range excludes the upper bound, so any code in the list can
			// be chosen, repeats included; an empty list throws.
			string _MobCode = MobList[ Random.Range( 0 , MobList.Count ) ];
			string _PrefabName = G2U._Monster_DB.GetRow( _MobCode )._PrefabName;
			Transform _MobPrefab = SimpleScript.MakeObjectWithParent( "Mob/"+_PrefabName , _PositionList[_RandomPos[i]].position ).transform;
			
			_MobPrefab.name = _MobCode;
			
			Monster _Monster = _MobPrefab.GetComponent<Monster>();
			_Monster.ShowBodyEffectWithGameObject( "Effect/Monster_Spawn_Effect_01" );
			_Monster.SetTopViewAngle();

			int _StageIndex = _InfinityStageIndex;

			// _RandomPos has exactly _MobCount entries, so on a boss stage the final iteration
			// becomes the boss.
			if ( MainSceneMgr.Singleton._StageType.Equals( "Boss" ) && i == _RandomPos.Count - 1 ) {
				
				_MobPrefab.transform.localScale = new Vector3( 1.5f , 1.5f , 1.5f );
				_MobPrefab.name = _MobPrefab.name + "_BOSS";
				
				MainSceneMgr.Singleton._BossChar = _MobPrefab;
				MainSceneMgr.Singleton.StartCoroutine( "BossOnCam" );
				MainUIMgr.Singleton.ShowLog( MyLogType.System , MyUtil.GetLocalizeTextWithKey("Log_Text_04") );
				MainUIMgr.Singleton.StartCoroutine( "ShowWarningUI" );
				
				// Boss level is the infinity stage index plus five; e.g. index 7 gives 12.
				_Monster.SetMobCode( _StageIndex + 5 , _MobCode , MyCharType.Boss );
				_Monster.ShowInfoUI( "Boss" );
			} else {
				_MobPrefab.name = _MobCode;
				_Monster.SetMobCode( _StageIndex , _MobCode , MyCharType.Monster );
				_Monster.ShowInfoUI( "Monster" );
			}

			_Monster.ChangeUnitID();
			
			// Save Monster
			MainSceneMgr.Singleton._MonsterList.Add( _MobPrefab );
		}
		
		// Show Monster Count
		MainUIMgr.Singleton.ReloadMonsterCount();
	}

	/// ==========================================================
	/// 던전 데이터 셋팅 및 몬스터 생성
	/// ==========================================================
	public IEnumerator ShowRandomDungeonMonster( List<string> MobList ) {
		int _Floor = MainSceneMgr._StageData._Floor;
		
		string _DungeonDBCode = MyUtil.GetDungeonDBCode(_Floor);
		string _MobCountStr = G2U._Dungeon_DB.GetRow( _DungeonDBCode )._Monster_Count;
		// Count comes from the dungeon row for this floor as range text, parsed the same way as
		// the Infinity count.
		int _MobCount = SimpleScript.RangeConvertToInt( _MobCountStr );
		
		List<int> _RandomPos = GetRandomPosition( _MobCount );
		yield return null;
		
		for ( int i = 0 ; i < _MobCount ; i++ ) {
			string _MobCode = MobList[ Random.Range( 0 , MobList.Count ) ];
			string _PrefabName = G2U._Monster_DB.GetRow( _MobCode )._PrefabName;
			Transform _MobPrefab = SimpleScript.MakeObjectWithParent( "Mob/"+_PrefabName , _PositionList[_RandomPos[i]].position ).transform;
			
			_MobPrefab.name = _MobCode;
			
			Monster _Monster = _MobPrefab.GetComponent<Monster>();
			_Monster.ShowBodyEffectWithGameObject( "Effect/Monster_Spawn_Effect_01" );// 몬스터 등장 이펙트
			_Monster.SetTopViewAngle();
			
			// Integer division raises the level once per _BossDungeonFloor interval; with an
			// interval of 10, floor 25 gives 2 + 1 = 3. A zero interval throws
			// DivideByZeroException.
			int _MobLv = (MainSceneMgr._StageData._Floor / MyUtil.GetConfigDB()._BossDungeonFloor) + 1;
			// Only floors that are exact multiples of _BossDungeonFloor get a boss, as the last
			// spawn; floor 20 with interval 10 gives a level 4 boss (3 + 1).
			if ( MainSceneMgr._StageData._Floor % MyUtil.GetConfigDB()._BossDungeonFloor == 0 
			    && i == _MobCount - 1 ) {
				
				_MobPrefab.transform.localScale = new Vector3( 1.5f , 1.5f , 1.5f );
				_MobPrefab.name = "BOSS";
				
				MainSceneMgr.Singleton._BossChar = _MobPrefab;
				MainSceneMgr.Singleton.StartCoroutine( "BossOnCam" ); // Boss On Cam
				MainUIMgr.Singleton.ShowLog( MyLogType.System , MyUtil.GetLocalizeTextWithKey("Log_Text_04") );
				MainUIMgr.Singleton.StartCoroutine( "ShowWarningUI" );
				
				_Monster.SetMobCode( _MobLv + 1 , _MobCode , MyCharType.Boss );
				// HP is scaled after SetMobCode; the int cast truncates the 2.5x product, e.g. 101
				// becomes 252, and max HP is set to the same value so the boss starts at full
				// health.
				_Monster._CharData._HP = (int)( _Monster._CharData._HP * 2.5f );
				_Monster._CharData._PassiveData._MaxHP = _Monster._CharData._HP;
				_Monster.ShowInfoUI( "Boss" );
			} else {
				_MobPrefab.name = _MobCode;
				_Monster.SetMobCode( _MobLv , _MobCode , MyCharType.Monster );
				_Monster.ShowInfoUI( "Monster" );
			}
			
			MainSceneMgr.Singleton._MonsterList.Add( _MobPrefab );
		}
		
		// Show Monster Count
		MainUIMgr.Singleton.ReloadMonsterCount();
	}

	/// ==========================================================
	/// 몬스터 생성
	/// ==========================================================
	public IEnumerator ShowMonster( MyMobData MobData ) {
		yield return null;
		// One spawn point per code, so the code list may not be longer than the spawn point list.
		List<int> _RandomPos = GetRandomPosition( MobData.MobCodeList.Count );
		
		bool _SaveBook = false;
		
		for ( int i = 0 ; i < _RandomPos.Count ; i++ ) {
			string _MobCode = MobData.MobCodeList[i];
			int _Lv = MobData.MobLv;
            // A non-empty CustomData._MobDBCode replaces the code with itself at level 1.
            if (CustomData._MobDBCode != null && CustomData._MobDBCode != string.Empty)
            {
                _MobCode = CustomData._MobDBCode;
                _Lv = 1;
            }
			string _PrefabName = G2U._Monster_DB.GetRow( _MobCode )._PrefabName;
			Transform _MobPrefab = SimpleScript.MakeObjectWithParent( "Mob/"+_PrefabName , _PositionList[_RandomPos[i]].position ).transform;

			_MobPrefab.name = _MobCode;
			
			Monster _Monster = _MobPrefab.GetComponent<Monster>();
			
			// Jitters the monster around its spawn point before effects and angles are applied.
			SetRandomPosition( _MobPrefab );
			
			_Monster.ShowBodyEffectWithGameObject( "Effect/Monster_Spawn_Effect_01" );
			_Monster.SetTopViewAngle();
			
			// On a boss stage the last entry is the boss; for Delivery, SetDeliveryModeMobCount
			// has placed the stage's last mob there.
			if ( MainSceneMgr.Singleton._StageType.Equals( "Boss" ) && i == _RandomPos.Count - 1 ) {
				_MobPrefab.transform.localScale = new Vector3( 1.5f , 1.5f , 1.5f );
				_MobPrefab.name = _MobPrefab.name + "_BOSS";
				
				MainSceneMgr.Singleton._BossChar = _MobPrefab;
				MainUIMgr.Singleton.ShowLog( MyLogType.System , MyUtil.GetLocalizeTextWithKey("Log_Text_04") );
				
				_Monster.SetMobCode( _Lv , _MobCode , MyCharType.Boss );
				_Monster.ShowInfoUI( "Boss" );
				
				// Delivery mode still marks the boss but skips the boss camera and warning UI.
				if ( MainSceneMgr._StageData._StageMode != StageMode.Delivery ) {
					MainSceneMgr.Singleton.StartCoroutine( "BossOnCam" );
					MainUIMgr.Singleton.StartCoroutine( "ShowWarningUI" );
				}
			} else {
				_MobPrefab.name = _MobCode;
				_Monster.SetMobCode( _Lv , _MobCode , MyCharType.Monster );
				_Monster.ShowInfoUI( "Monster" );
			}
			
			// A true result from AddMonsterCodeInBook triggers a discovery log here and a user
			// data save after the loop.
			_SaveBook = MyUtil.AddMonsterCodeInBook( _PrefabName );
			if ( _SaveBook ) {
				string _Message = MyUtil.GetLocalizeTextWithKey( "FindMob_01" , MyUtil.GetMonsterNameWithPrefabName( _PrefabName ) );
				MainUIMgr.Singleton.ShowLog( MyLogType.System , _Message );
			}
			
			_Monster.SetRandomBodyAngle();
			MainSceneMgr.Singleton._MonsterList.Add( _MobPrefab );
			// The monster is reparented under MobList after it has been added to the scene
			// manager's list.
			_MobPrefab.transform.parent = _MobList;

			// The loop stops after the first spawn whenever _MobDBCode is not the empty string, so
			// an override spawns a single monster.
			if ( CustomData._MobDBCode != string.Empty ) {
				break;
			}
		}
		
		if ( _SaveBook ) {
			UserMgr.Singleton.SaveUserData();
		}
		
		// Show Monster Count
		MainUIMgr.Singleton.ReloadMonsterCount();
	}

	/// <summary>
	/// Moves the target to a random point within 0.5 units of its current X and Z, and sets its
	/// height to 0.
	/// </summary>
	private void SetRandomPosition( Transform Target ) {
		Vector3 _MobPos = Target.position;
		float _Offset = 0.5f;
		_MobPos.x = Random.Range( _MobPos.x - _Offset , _MobPos.x + _Offset );
		_MobPos.y = 0;
		_MobPos.z = Random.Range( _MobPos.z - _Offset , _MobPos.z + _Offset );
		Target.position = _MobPos;
	}

	/// <summary>
	/// Draws Count random indices and, if any two match, discards the whole draw and retries, so
	/// the result holds Count distinct spawn indices. Count must not exceed _PositionList.Count or
	/// the loop never ends; Count 0 returns an empty list at once.
	/// </summary>
	private List<int> GetRandomPosition( int Count ) {
		List<int> _PosList = new List<int>();
		
		/// Set Pos
		bool _IsContinue = true;
		
		while ( true ) {
			_PosList.Clear();
			_IsContinue = true;
			
			for ( int i = 0 ; i < Count ; i++ ) {
				_PosList.Add( Random.Range( 0 , _PositionList.Count ) );
			}
			
			for ( int i = 0 ; i < _PosList.Count ; i++ ) { // 몬스터 숫자
				for ( int j = 0 ; j < _PosList.Count ; j++ ) {
					if ( i == j ) continue;
					if ( _PosList[i] == _PosList[j] ) {
						// Setting both counters to 999 exits both loops on the first duplicate
						// found.
						i = 999;
						j = 999;
						_IsContinue = false;
					}
				}
			}
			
			if ( _IsContinue ) break;
		}
		
		return _PosList;
	}
}
