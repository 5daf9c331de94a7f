/*
 * Runs one gameplay scene. In Start it reads the static stage description and branches on the
 * stage mode to build the map, portals, player, pet, heroes and timers, then picks music. Static
 * fields keep stage data, play time and events across scene loads. Instance fields hold the
 * current map's objects and the player, monster and pet lists, which other components reach
 * through Singleton. Clearing follows one of two paths: CheckNextWave leads to StageClear and then
 * ClearCam, while BossClear leads to BossClearCam and then MapClearCountDown; each path hands off
 * to StartDeliveryToHero when the delivery goal is met. GotoNextMap advances the index or floor
 * and reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;
using JsonFx.Json;
using UnityStandardAssets.Cameras;
using Google2u;

/// <summary>
/// One instance per scene is expected; other scripts reach it through Singleton, which falls back
/// to a scene search when Instance is unset.
/// </summary>
public class MainSceneMgr : MonoBehaviour {
	/// <summary>
	/// Start reads this without a null check, so it must be assigned before the scene's Start runs.
	/// Its _CurrentIndex and _Floor are advanced by GotoNextMap before the next scene loads.
	/// </summary>
	public static StageData _StageData = null;
	public static ObscuredBool _isAutoPlay = false;
    public static bool _OnGameSpeedUp = false;
	/// <summary>
	/// Holds Time.timeScale as captured at Start.
	/// </summary>
	public static float _GameSpeed;
	/// <summary>
	/// Counted up once per second by PlayTimeCheck. Nothing in this class resets it, so it keeps
	/// growing across map reloads.
	/// </summary>
	public static long _PlayTime = 0;
	public static int _GetCoin = 0;
	/// <summary>
	/// Remaining seconds, counted down by SetLateTime. League forces it to 60; other modes use
	/// whatever value the scene assigns.
	/// </summary>
	public ObscuredInt _LateSec;
	public string _StageType;
	public static List<ItemData> _GetItemList = new List<ItemData>();
	[HideInInspector]
	public SpawnPool _Pool = null;
	[HideInInspector]
	public SpawnPool _UIPool = null;
	[HideInInspector]
	public Transform _MyChar = null;
	[HideInInspector]
	public Transform _BossChar = null;
	[HideInInspector]
	public string _BulletTime;
	public string _HomingBulletTime;
	private Stage_DbRow _StageDB = null;
	public ObscuredInt _MaxHomingBulletCount = 0;
	public ObscuredInt _CurrentHomingBulletCount = 0;
	private Transform _StartPotal = null;
	private Transform _FinishPotal = null;
	private GameObject _UsePotalUI = null;
	public int _UserCombo = 0;
	/// <summary>
	/// When CheckNextWave finds this list empty, it treats the current wave as cleared.
	/// </summary>
	public List<Transform> _MonsterList = new List<Transform>();
	public List<Transform> _HeroList = new List<Transform>();
	/// <summary>
	/// Holds the local player, plus any entries typed Monster in league matches. CheckLeagueFinish,
	/// the camera coroutines and the time-over handler all walk this list.
	/// </summary>
	public List<Player> _PlayerList = new List<Player>();
	private GameObject _Potal = null;
	private GameObject _MonsterMaker = null;
	private GameObject _HeroMaker = null;
	private GameObject _FindItemProgress = null;
	public GameObject _LeaderHero = null;
	private GameObject _DeliveryHere = null;
	public ObscuredInt _BulletDamage = 0;
	/// <summary>
	/// Guards GotoNextMap against starting twice. It is never cleared, because the scene reloads
	/// afterwards.
	/// </summary>
	private bool _UsingPotal = false;
	/// <summary>
	/// Setting this ends the SetLateTime loop and the MakeLineMonster loop.
	/// </summary>
	public ObscuredBool _MapClear = false;
	public ObscuredBool _BossClear = false;
	public ObscuredBool _StartDelivery = false;
	public ObscuredBool _GameOver = false;
	[HideInInspector]
	public ObscuredInt _Wave = 1;
	public GameObject _Map = null;
	/// <summary>
	/// Filled by SetBGMaterial and faded through its _DarkValue property by StartBGSPriteDark.
	/// </summary>
	public List<Material> _BGSpriteMat = new List<Material>();
	/// <summary>
	/// Index 0 is subtracted from ATK, 1 from DEF and 2 from both MaxHP and current HP by
	/// ResetStageBuff.
	/// </summary>
	public ObscuredInt[] _AddStageBuffStat = new ObscuredInt[3];
	[HideInInspector]
	public List<string> _LeagueHpPotionList = new List<string>();
	public static ObscuredInt _LoopAdventure = -1;
	public static int _LoopDungeonIndex = -1;
	[HideInInspector]
	public GameObject _DummyPlayer = null;
	/// <summary>
	/// Spawn point that MakePlayerDungeonMode uses when isTag is true.
	/// </summary>
	public Vector3 _LastPlayerPosition = new Vector3(-1, -1, -1);
	public List<Pet> _PetList = new List<Pet>();

	public delegate void DestroyEventHandler();
	/// <summary>
	/// Raised by StageClear, BossClear and MapClearCountDown; the clear log names bullets,
	/// gimmicks, arrows and skills as what they remove. Being static, they are nulled in OnDestroy
	/// so the handlers don't outlive the scene.
	/// </summary>
	public static event DestroyEventHandler MyDestroyObject;
	public static event DestroyEventHandler MyDestroyBullet;

	//Singleton
	public static MainSceneMgr Instance = null;
	/// <summary>
	/// Returns the cached Instance. Awake does not assign it, so the first access pays for a
	/// FindObjectOfType search and later accesses reuse the result.
	/// </summary>
	public static MainSceneMgr Singleton {
		get {
			if(Instance == null) {
				Instance = FindObjectOfType(typeof(MainSceneMgr)) as MainSceneMgr;
			}
			return Instance;
		}
	}

	void Awake() {
		// Pools are looked up by name and must already exist in PoolManager when Awake runs.
		_Pool = PoolManager.Pools["MainScenePool"];
		_UIPool = PoolManager.Pools["UIPool"];
		GameObject _EffectUI = GameObject.Find("UI Root/EffectUI");
		// Spawns the screen fade object under the effect UI and sets it to fade in as the scene
		// starts.
		GameObject _FIFO = SimpleScript.MakeObjectWithParent("UI/FIFO", _EffectUI);
		FIFO _FIFOScript = _FIFO.GetComponent<FIFO>();
		_FIFOScript._Type = FIFOType.FadeIn;
		_FIFOScript.SetScreenTouch();
	}
	// Use this for initialization
	void Start () {
		MyUtil.CheckServerTime(false, false);

		_GameSpeed = Time.timeScale;
		// When the static speed-up flag is still set from an earlier scene, SetGameSpeed is called
		// with "1" at start.
		if(_OnGameSpeedUp) {
			MainUIMgr.Singleton.SetGameSpeed("1");
		}
		// Event cut branch. It runs only for a Normal stage whose event code is set and not yet in
		// the user's list. It builds the event prefab instead of the stage map, with no monsters,
		// timers or music branch of its own. SetStartEventPotal must come before MakePlayer,
		// because the player spawns at _StartPotal.
		if(CheckEventCode()) {
			Vector3 _TmpPos = Camera.main.transform.localPosition;
			_TmpPos.y = 0.5f;
			Camera.main.transform.localPosition = _TmpPos;
			MakeEventCut();
			SetStartEventPotal();
			_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
			MakePlayer();
			MakePet();
			MainUIMgr.Singleton.ShowLetterBox();
		} else if(_StageData._StageMode == StageMode.League) {
			_Map = SimpleScript.MakeObjectWithParent("Map/LeagueBattle_01");
			MainUIMgr.Singleton.SetPvpUI();
			string _DBKey = "League_Lv" + UserMgr.Singleton._MyLeagueData._Lv;
			int _GetExp = G2U._League_DB.GetRow(_DBKey)._GetExp[1];
			UserMgr.Singleton._MyLeagueData._Exp += _GetExp;
			UserMgr.Singleton._MyLeagueData._LoseCount++;
			SetBGMaterial(_Map);
			UserMgr.Singleton.SaveUserData();
		} else if(_StageData._StageMode == StageMode.Normal) {
			///모드가 일반 스테이지일 경우
			_StageDB = G2U._Stage_DB.GetRow(_StageData._StageCodeList[_StageData._CurrentIndex]);
			// Both coroutines are started by name so that StopCoroutine with the same string can
			// halt them later.
			StartCoroutine("PlayTimeCheck");
			StartCoroutine("SetLateTime");
			///총알 셋팅
			SetStageBullet();
			///맵 만들기
			MakeMap();
			///몹 만들기
			MakeMonster();
			///시작, 끝 포테일 설정
			SetStartFinishPotal();
			///포테일 문
			SetDoorSprite();
			//맵 이름 라벨 유아이
			ShowStageName();
			#region 케릭터
			///캐릭터 생성, 초기화
			MakePlayer();
			///기상현상 체크
			SetWeather();
			///팻 만들기
			MakePet();
			///캐릭터 초기화
			SetBulletDamage();
			#endregion
			// Runs last because the gimmicks use _HeroMaker from MakeMap and _MyChar from
			// MakePlayer.
			StartGimmick();
		} else if(_StageData._StageMode == StageMode.Infinity) {
			// Infinity builds the scene with the same steps as Normal; only ShowStageName and
			// SetAudio treat it differently.
			_StageDB = G2U._Stage_DB.GetRow(_StageData._StageCodeList[_StageData._CurrentIndex]);
			StartCoroutine("PlayTimeCheck");
			StartCoroutine("SetLateTime");
			///총알 셋팅
			SetStageBullet();
			///맵 만들기
			MakeMap();
			///몹 만들기
			MakeMonster();
			///시작, 끝 포테일 설정
			SetStartFinishPotal();
			///포테일 문
			SetDoorSprite();
			//맵 이름 라벨 유아이
			ShowStageName();
			#region 케릭터
			///캐릭터 생성, 초기화
			MakePlayer();
			///기상현상 체크
			SetWeather();
			///팻 만들기
			MakePet();
			///캐릭터 초기화
			SetBulletDamage();
			#endregion
			StartGimmick();
		} else if(_StageData._StageMode == StageMode.Delivery) {
			///모드가 배달모드일 경우
			_StageDB = G2U._Stage_DB.GetRow(_StageData._StageCodeList[_StageData._CurrentIndex]);
			StartCoroutine("PlayTimeCheck");
			StartCoroutine("SetLateTime");
			///총알 셋팅
			SetStageBullet();
			///맵 만들기
			MakeMap();
			///몹 만들기
			MakeMonster();
			///시작, 끝 포테일 설정
			SetStartFinishPotal();
			///포테일 문
			SetDoorSprite();
			//맵 이름 라벨 유아이
			ShowStageName();
			#region 케릭터
			///캐릭터 생성, 초기화
			MakePlayer();
			///기상현상 체크
			SetWeather();
			///팻 만들기
			MakePet();
			///캐릭터 초기화
			SetBulletDamage();
			#endregion
			///히어로 만들기
			MakeHero();
			///딜리버리 초기화
			SetDeliveryMode();
			// Gimmicks only start after heroes exist and the delivery settings are applied.
			StartGimmick();
		} else if(_StageData._StageMode == StageMode.Dungeon) {
			///모드가 던전일 경우
			_StageDB = G2U._Stage_DB.GetRow(_StageData._StageCodeList[_StageData._CurrentIndex]);
			StartCoroutine("PlayTimeCheck");
			StartCoroutine("SetLateTime");
			///맵 만들기
			MakeMap();
			///몹 만들기
			MakeMonster();
			///시작, 끝 포테일 설정
			SetStartFinishPotal();
			///포테일 문
			SetDoorSprite();
			//맵 이름 라벨 유아이
			ShowStageName();
			#region 케릭터
			///캐릭터 생성, 초기화
			MakePlayerDungeonMode(false);
			///팻 만들기
			MakePet();
			#endregion
		}
		// SetAudio reads _StageType, which only SetStageBullet fills, so it must run after the
		// branch above.
		SetAudio();
	}

	#region 비쥬얼
	/// <summary>
	/// Reading SpriteRenderer.material gives each renderer its own material instance. Darkening
	/// these therefore affects only this map's background, not the shared asset. The map must have
	/// a "BG" child.
	/// </summary>
	private void SetBGMaterial(GameObject Map) {
		SpriteRenderer[] _RenderArray = Map.transform.FindChild("BG").GetComponentsInChildren<SpriteRenderer>();
		for(int i=0; i<_RenderArray.Length; i++) {
			Material _Mat = _RenderArray[i].material;
			_BGSpriteMat.Add(_Mat);
		}
	}
	#endregion
	/// <summary>
	/// Normal and Delivery pick boss or theme music from _StageType. Infinity has no branch, so no
	/// music is started for it here.
	/// </summary>
	private void SetAudio() {
		if(_StageData._StageMode == StageMode.Normal) {
			if(_StageType == "Boss") {
				MyAudioMgr.instance.PlayMusic("Boss_01");
			} else {
				MyAudioMgr.instance.PlayMusic("Theme_01");
			}
		} else if(_StageData._StageMode == StageMode.Dungeon) {
			MyAudioMgr.instance.PlayMusic("Tower_01");
		} else if(_StageData._StageMode == StageMode.Delivery) {
			if(_StageType == "Boss") {
				MyAudioMgr.instance.PlayMusic("Boss_01");
			} else {
				MyAudioMgr.instance.PlayMusic("Theme_01");
			}
		} else if(_StageData._StageMode == StageMode.League) {
			MyAudioMgr.instance.PlayMusic("Boss_01");
		}
	}

	public void SetPotalColorPlayer() {
		for(int i=0; i<_PlayerList.Count; i++) {
			_PlayerList[i].SetUsePotalColor();
		}
	}

	/// <summary>
	/// True only for a Normal stage with a non-empty event code that the user's _EventCodeList does
	/// not already contain. Start and MakePlayer both call it and need the same answer.
	/// </summary>
	private bool CheckEventCode() {
		if(_StageData._StageMode != StageMode.Normal) return false;
		if(_StageData._EventCode == null) return false;
		if(_StageData._EventCode == string.Empty) return false;
		if(SimpleScript.FindList<ObscuredString>(UserMgr.Singleton._EventCodeList, _StageData._EventCode)) return false;
		return true;
	}

	/// <summary>
	/// The event prefab must contain a "Potal" child. No MonsterMaker or HeroMaker is taken from
	/// it.
	/// </summary>
	private void MakeEventCut() {
		_Map = SimpleScript.MakeObjectWithParent("Event/" + _StageData._EventCode);
		_Potal = _Map.transform.FindChild("Potal").gameObject;
	}

	private void MakeMonster() {
		_MonsterMaker.GetComponent<MonsterMaker>().MakeMonster();
	}

	private void MakeHero() {
		// Heroes are built only when the delivery goal check passes.
		if(MyUtil.CheckDeliveryGoal() == false) return;
		_HeroMaker.GetComponent<HeroMaker>().MakeHero();
		SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DeliveryStoryUI", MyUtil.GetMainUI());
	}

	/// <summary>
	/// Example: with _LateSec at 60, it waits 60 one-second steps, reaches 0 and shows the
	/// time-over UI (the league result as a forced loss in League). If the game ends or the map
	/// clears first, the loop stops with time left and nothing happens. A starting value of 0 skips
	/// the loop and fires at once.
	/// </summary>
	private IEnumerator SetLateTime() {
		if(_StageData._StageMode == StageMode.League) {
			_LateSec = 60;
		}
		while(_GameOver == false && _MapClear == false && _LateSec >= 1) {
			yield return new WaitForSeconds(1);
			_LateSec--;
		}
		if(_LateSec <= 0) {
			if(_StageData._StageMode == StageMode.League) {
				GameObject _LeagueResultUI = SimpleScript.MakeObjectWithParent("UI/League/LeagueResultUI", MyUtil.GetMainUI());
				_LeagueResultUI.GetComponent<LeagueResultUI>()._CustomLose = true;
			} else {
				SimpleScript.MakeObjectWithParent("UI/MainScene/TimeOverUI", MyUtil.GetMainUI());
			}
			// Freezes every player in place and marks them safe once time runs out.
			for(int i=0; i<_PlayerList.Count; i++) {
				_PlayerList[i]._Go = false;
				_PlayerList[i]._AtkStop = true;
				_PlayerList[i]._SafeMode = true;
			}
		}
	}

	/// <summary>
	/// Damage is a third of (MaxHP + IncMaxHP), in integer division, then reduced by
	/// _DecBulletDamage percent. Example: 900 + 300 = 1200 gives 400; with 25 the cut is 400 × 25 ×
	/// 0.01 = 100, leaving 300.
	/// </summary>
	private void SetBulletDamage() {
		CharData _CharData = _MyChar.GetComponent<Unit>()._CharData;
		int _Damage = (_CharData._PassiveData._MaxHP + _CharData._PassiveData._IncMaxHP) / 3;
		_Damage -= SimpleScript.ConvertInt(_Damage * (float)_CharData._PassiveData._DecBulletDamage * 0.01f);
		_BulletDamage = _Damage;
	}

	private Delivery_DbRow GetDeliveryDB() {
		// The row key is "Delivery_Lv_" followed by the delivery level.
		string _DBKey = "Delivery_Lv_" + _StageData._DeliveryData._Level;
		return G2U._Delivery_DB.GetRow(_DBKey);
	}

	#region 맵 이름 라벨 유아이
	/// <summary>
	/// Dungeon shows the floor number, Infinity its own stage label, and every other mode the
	/// current stage code's name.
	/// </summary>
	private void ShowStageName() {
		if(_StageData._StageMode == StageMode.Dungeon) {
			MainUIMgr.Singleton.ShowDungeonFloor(_StageData._Floor);
		} else if(_StageData._StageMode == StageMode.Infinity) {
			int _Index = int.Parse(_StageData._StageCodeList[0].Split('_')[1]);
			MainUIMgr.Singleton.ShowInfinityStageName(_StageData._StageCodeList[_StageData._CurrentIndex]);
		} else {
			MainUIMgr.Singleton.ShowStageName(_StageData._StageCodeList[_StageData._CurrentIndex]);
		}
	}
	#endregion
	#region 스테이지 관련
	private void SetStageBullet() {
		// Dungeon has no stage bullet settings, so _StageType keeps its scene value there.
		if(_StageData._StageMode == StageMode.Dungeon) return;
		_StageType = _StageDB._Stage_Type;
		_BulletTime = _StageDB._Bullet_Time;
		_HomingBulletTime = _StageDB._Homing_Bullet_Time;
		_MaxHomingBulletCount = _StageDB._Max_Homing_Bullet_Count;
	}
	private void SetDeliveryMode() {
		Delivery_DbRow _DB = GetDeliveryDB();
		_BulletTime = _DB._Bullet_Time;
		_HomingBulletTime = _DB._Homing_Bullet_Time;
		_MaxHomingBulletCount = _DB._Max_Homing_Bullet_Count;
	}
	#endregion

	/// <summary>
	/// WaitForSeconds uses scaled time, so game speed changes alter how fast this counts. Only
	/// MapClearCountDown stops it; otherwise it runs until the object is destroyed.
	/// </summary>
	private IEnumerator PlayTimeCheck() {
		while(true) {
			yield return new WaitForSeconds(1);
			_PlayTime += 1;
		}
	}
	///이벤트 컷일때
	private void SetStartEventPotal() {
		Transform _A = _Potal.transform.FindChild("A");
		if(_A != null) {
			_A.FindChild("Lock").gameObject.SetActive(false);
		}
		Transform _B = _Potal.transform.FindChild("B");
		if(_B != null) {
			_B.FindChild("Lock").gameObject.SetActive(false);
		}
		this._StartPotal = _A;
		this._FinishPotal = _B;
	}
	/// <summary>
	/// Both doors are unlocked. If _Start_Point contains "A", then A is the start and B the finish;
	/// any other value reverses them. The portal object comes from MakeMap, so this must run after
	/// it.
	/// </summary>
	private void SetStartFinishPotal() {
		Transform _A = _Potal.transform.FindChild("A");
		if(_A != null) {
			_A.FindChild("Lock").gameObject.SetActive(false);
		}
		Transform _B = _Potal.transform.FindChild("B");
		if(_B != null) {
			_B.FindChild("Lock").gameObject.SetActive(false);
		}
		if(SimpleScript.FindString(_StageDB._Start_Point, "A")) {
			this._StartPotal = _A;
			this._FinishPotal = _B;
		} else {
			this._StartPotal = _B;
			this._FinishPotal = _A;
		}
	}

	public Transform GetStartPotal() {
		return _StartPotal;
	}
	public Transform GetFinishPotal() {
		return _FinishPotal;
	}
	///캐릭터 생성
	private void MakePlayer() {
		CharData _CurrentCharData = MyUtil.GetCurrentCharData();
		string _Code = _CurrentCharData.GetCharCode();
		AutoCam _AutoCam = GameObject.Find("PlayerCam").GetComponent<AutoCam>();
		if(CheckEventCode()) {
			///이벤트 컷일 경우
			_MyChar = SimpleScript.MakeObjectWithParent("Character/MyChar/" + "Char_01_0", _StartPotal.position).transform;
		} else {
			_MyChar = SimpleScript.MakeObjectWithParent("Character/MyChar/" + _Code, _StartPotal.position).transform;
		}
		Player _MyPlayer = _MyChar.GetComponent<Player>();
		_MyPlayer._JustSprite = false;
		_MyPlayer.SetCharDataWithCharType(_CurrentCharData, MyCharType.Player);
		if(_StageData._StageMode == StageMode.Delivery) {
			_MyPlayer.ShowBackPack();
		}
		Vector3 _TmpPos = _MyChar.position;
		_TmpPos.y = 0;
		_MyChar.position = _TmpPos;
		_AutoCam.transform.position = _MyChar.position;
		_AutoCam.SetTarget(_MyChar);
		_MyPlayer.SetTopViewAngle();
		_MyChar.gameObject.AddComponent<MyController>();
		MainUIMgr.Singleton.SetMyPlayer(_MyPlayer);
		MainUIMgr.Singleton.ReloadCharExp();
		MainUIMgr.Singleton.SetMyHpUI();
		_MyPlayer.SetRandomBodyAngle();
		_MyPlayer.SetAI();
		_MyPlayer._AI._gameObject.SetActive(false);
		_PlayerList.Add(_MyPlayer);
		_MyPlayer.MakeCharHpWithName("Hp_Red", string.Empty, "UI/Char_Info", true);
	}

	/// <summary>
	/// Picks the first character in the user's list whose HP is not 0. With isTag false it spawns
	/// at the start portal; with isTag true it spawns at _LastPlayerPosition. Unlike MakePlayer, it
	/// leaves the AI object active.
	/// </summary>
	public void MakePlayerDungeonMode(bool isTag) {
		int _Count = UserMgr.Singleton._CharList.Count;
		CharData _Char = null;
		for(int i=0; i<_Count; i++) {
			if(UserMgr.Singleton._CharList[i]._HP == 0) continue;
			_Char = UserMgr.Singleton._CharList[i];
			break;
		}
		string _Code = _Char.GetCharCode();
		AutoCam _AutoCam = GameObject.Find("PlayerCam").GetComponent<AutoCam>();
		Vector3 _CreatePos = Vector3.zero;
		if(isTag == false) {
			_CreatePos = _StartPotal.position;
		} else {
			_CreatePos = _LastPlayerPosition;
		}
		_MyChar = SimpleScript.MakeObjectWithParent("Character/MyChar/" + _Code, _CreatePos).transform;
		Player _MyPlayer = _MyChar.GetComponent<Player>();
		_MyPlayer._JustSprite = false;
		_MyPlayer.SetCharDataWithCharType(_Char, MyCharType.Player);
		Vector3 _TmpPos = _MyChar.position;
		_TmpPos.y = 0;
		_MyChar.position = _TmpPos;
		_AutoCam.transform.position = _MyChar.position;
		_AutoCam.SetTarget(_MyChar);
		_MyPlayer.SetTopViewAngle();
		_MyChar.gameObject.AddComponent<MyController>();
		MainUIMgr.Singleton.SetMyPlayer(_MyPlayer);
		MainUIMgr.Singleton.ReloadCharExp();
		MainUIMgr.Singleton.SetMyHpUI();
		_MyPlayer.SetRandomBodyAngle();
		_PlayerList.Add(_MyPlayer);
		_MyPlayer.SetAI();
		_MyPlayer.MakeCharHpWithName("Hp_Red", string.Empty, "UI/Char_Info", true);
		if(isTag == false) {
			// On a boss floor the player starts frozen. For example, if _BossDungeonFloor were 10,
			// floors 10 and 20 would start with _Go false and attacks stopped.
			if(_StageData._Floor % MyUtil.GetConfigDB()._BossDungeonFloor == 0) {
				_MyPlayer._Go = false;
				_MyPlayer._AtkStop = true;
			}
		} else {
			// A respawn with isTag set rebinds the item UI to the new player and points every pet
			// at it.
			MainUIMgr.Singleton._UseItemMgr.SetPlayer();
			MainUIMgr.Singleton._UseItemMgr.ReloadAllTitleIcon();
			MainUIMgr.Singleton._UseItemMgr.ResetLockObj();
			for(int i=0; i<_PetList.Count; i++) {
				_PetList[i]._Target = _MyPlayer;
			}
		}
	}
	#region 리그
	public void MakeDummyPlayer() {
		_DummyPlayer = SimpleScript.MakeObjectWithParent("Character/MyChar/LeagueDie_Char_01");
		AutoCam _AutoCam = GameObject.Find("PlayerCam").GetComponent<AutoCam>();
		Player _MyPlayer = _DummyPlayer.GetComponent<Player>();
		_MyPlayer._CharData._PassiveData._MoveSpeed = 7;
		_MyPlayer._JustSprite = true;
		_AutoCam.transform.position = _DummyPlayer.transform.position;
		_AutoCam.SetTarget(_DummyPlayer.transform);
		_DummyPlayer.AddComponent<MyController>();
	}

	public void CheckLeagueFinish() {
		// The first dead entry in list order decides: the own player gives a loss, an opponent a
		// win. Dead entries of any other type are skipped.
		if(_StageData._LeagueMode == MyLeagueMode.OneVsOne) {
			///1Vs1
			int _Count = _PlayerList.Count;
			for(int i=0; i<_Count; i++) {
				if(_PlayerList[i]._IsDie == false) continue;
				if(_PlayerList[i]._Type == MyCharType.Player) {
					///내가 죽었다면
					MainUIMgr.Singleton.ShowLeagueResult("lose");
					StopCoroutine("SetLateTime");
					break;
				} else if(_PlayerList[i]._Type == MyCharType.Monster) {
					///상대가 죽었다면
					MainUIMgr.Singleton.ShowLeagueResult("win");
					StopCoroutine("SetLateTime");
					break;
				}
			}
		} else if(_StageData._LeagueMode == MyLeagueMode.TwoVsTwo) {
			// The match ends only when exactly two of one side are dead. The own side is checked
			// first, so two deaths on each side count as a loss.
			int _Count = _PlayerList.Count;
			int _MyGroupDieCount = 0;
			int _OtherGroupDieCount = 0;
			for(int i=0; i<_Count; i++) {
				if(_PlayerList[i]._IsDie == false) continue;
				if(_PlayerList[i]._Type == MyCharType.Player) {
					_MyGroupDieCount++;
				} else if(_PlayerList[i]._Type == MyCharType.Monster) {
					_OtherGroupDieCount++;
				}
			}
			if(_MyGroupDieCount == 2) {
				///패배
				MainUIMgr.Singleton.ShowLeagueResult("lose");
				StopCoroutine("SetLateTime");
			} else if(_OtherGroupDieCount == 2) {
				///승리
				MainUIMgr.Singleton.ShowLeagueResult("win");
				StopCoroutine("SetLateTime");
			}
		} else if(_StageData._LeagueMode == MyLeagueMode.FreeForAll) {
			// Any dead own player means an immediate loss. Otherwise the player wins when exactly
			// one entry is alive; for example, four entries with three opponents dead leave one
			// alive. Each result stops SetLateTime so time-over cannot fire afterwards.
			int _Count = _PlayerList.Count;
			int _LiveCount = 0;
			for(int i=0; i<_Count; i++) {
				if(_PlayerList[i]._IsDie == false) {
					_LiveCount++;
				} else {
					if(_PlayerList[i]._Type == MyCharType.Player) {
						///리타이어 or 사망
						MainUIMgr.Singleton.ShowLeagueResult("lose");
						StopCoroutine("SetLateTime");
						return;
					}
				}
			}
			if(_LiveCount == 1) {
				///승리
				MainUIMgr.Singleton.ShowLeagueResult("win");
				StopCoroutine("SetLateTime");
			}
		}
	}
	#endregion
	/// <summary>
	/// The delays of 0.1, 0.2 and 0.3 seconds order the ATK, DEF and HP logs when all three start
	/// together. Any other type logs nothing.
	/// </summary>
	IEnumerator ShowStageBuff(string Type) {
		if(Type.Equals("ATK")) {
			yield return new WaitForSeconds(0.1f);
			string _Log = MyUtil.GetLocalizeTextWithKey("StageBuff_Log_01");
			MainUIMgr.Singleton.ShowLog(MyLogType.System, _Log);
		} else if(Type.Equals("DEF")) {
			yield return new WaitForSeconds(0.2f);
			string _Log = MyUtil.GetLocalizeTextWithKey("StageBuff_Log_02");
			MainUIMgr.Singleton.ShowLog(MyLogType.System, _Log);
		} else if(Type.Equals("HP")) {
			yield return new WaitForSeconds(0.3f);
			string _Log = MyUtil.GetLocalizeTextWithKey("StageBuff_Log_03");
			MainUIMgr.Singleton.ShowLog(MyLogType.System, _Log);
		}
	}

	/// <summary>
	/// The free pet is checked first, and the event pet is made only when there is no free pet, so
	/// at most one pet is created. It spawns at _MyChar, so MakePlayer must run first.
	/// </summary>
	private void MakePet() {
		if(MyUtil.CheckFreePet()) {
			GameObject _PetGo = SimpleScript.MakeObjectWithParent("Pet/BlueGon_01");
			_PetGo.transform.position = _MyChar.position;
			Pet _Pet = _PetGo.GetComponent<Pet>();
			_Pet.SetTopViewAngle();
			_PetList.Add(_Pet);
			GameObject _NameTag = SimpleScript.MakeObjectWithParent("UI/Char_Info_Pet", MainUIMgr.Singleton._WorldUI);
			string _Name = MyUtil.GetLocalizeTextWithKey("PetNameList/pet_Free");
			_NameTag.GetComponent<AutoTargetPosition>().SetTarget(_PetGo.transform);
			_NameTag.transform.FindChild("Name/Label").GetComponent<UILabel>().text = _Name;
		} else if(MyUtil.CheckEventCode("pet_1")) {
			GameObject _PetGo = SimpleScript.MakeObjectWithParent("Pet/RedGon_01");
			_PetGo.transform.position = _MyChar.position;
			Pet _Pet = _PetGo.GetComponent<Pet>();
			_Pet.SetTopViewAngle();
			_PetList.Add(_Pet);
			GameObject _NameTag = SimpleScript.MakeObjectWithParent("UI/Char_Info_Pet", MainUIMgr.Singleton._WorldUI);
			string _Name = MyUtil.GetLocalizeTextWithKey("PetNameList/pet_1");
			_NameTag.GetComponent<AutoTargetPosition>().SetTarget(_PetGo.transform);
			_NameTag.transform.FindChild("Name/Label").GetComponent<UILabel>().text = _Name;
		}
	}
	private void SetWeather() {
		// Reads the stage row again by current code rather than using _StageDB. Night makes the
		// sight effect follow the player, Rain spawns a static effect, and other values add
		// nothing.
		string _Weather = G2U._Stage_DB.GetRow(_StageData._StageCodeList[_StageData._CurrentIndex])._Weather;
		if(_Weather.Equals("Night")) {
			GameObject _NightObj = SimpleScript.MakeObjectWithParent("Effect/MainScene/Night_Sight_01");
			_NightObj.GetComponent<AutoTargetPosition>().SetTarget(_MyChar);
		} else if(_Weather.Equals("Rain")) {
			SimpleScript.MakeObjectWithParent("Effect/MainScene/Rain_01");
		}
	}

	/// <summary>
	/// Both doors switch On/Off/Lock together. When opening, the start portal is then forced back
	/// to closed and locked, so only the finish door stays open. Both A and B must exist.
	/// </summary>
	public void SetDoor(bool Open) {
		MyAudioMgr.instance.PlaySound("Potal_01");
		Transform _A = _Potal.transform.FindChild("A");
		Transform _B = _Potal.transform.FindChild("B");
		_A.FindChild("On").gameObject.SetActive(Open);
		_A.FindChild("Off").gameObject.SetActive(!Open);
		_A.FindChild("Lock").gameObject.SetActive(!Open);
		_B.FindChild("On").gameObject.SetActive(Open);
		_B.FindChild("Off").gameObject.SetActive(!Open);
		_B.FindChild("Lock").gameObject.SetActive(!Open);
		if(Open ==  true) {
			_StartPotal.FindChild("On").gameObject.SetActive(false);
			_StartPotal.FindChild("Off").gameObject.SetActive(true);
			_StartPotal.FindChild("Lock").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// After the clear log, raises MyDestroyObject and MyDestroyBullet so bullets, gimmicks, arrows
	/// and skills are removed before the next phase starts.
	/// </summary>
	public void StageClear() {
		MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Log_Text_01"));
		if(MyDestroyObject != null) {
			MyDestroyObject();
		}
		if(MyDestroyBullet != null) {
			MyDestroyBullet();
		}
		// When the delivery goal is met, the camera sequence is skipped: delivery starts and all
		// heroes are held. Otherwise ClearCam runs, and that is where _MapClear gets set.
		if(MyUtil.CheckDeliveryGoal() == true) {
			///딜리버리 목표 달성
			StartDeliveryToHero();
			MyUtil.HoldAllHero();
		} else {
			StartCoroutine("ClearCam");
		}
	}

	public void BossClear() {
		// The flags are set first so the timer and line-monster loops end. Stage buffs are removed
		// before the scene cleanup events fire.
		_MapClear = true;
		_BossClear = true;
		ResetStageBuff();
		if(MyDestroyObject != null) {
			MyDestroyObject();
		}
		if(MyDestroyBullet != null) {
			MyDestroyBullet();
		}
		MainUIMgr.Singleton.ReloadMonsterCount();
		StartCoroutine("BossClearCam");
	}

    /// <summary>
    /// Holds all players, watches the boss for 3 seconds, then returns the camera and control.
    /// </summary>
    public IEnumerator BossOnCam() {
        for (int i = 0; i < _PlayerList.Count; i++)
        {
            _PlayerList[i]._Go = false;
            _PlayerList[i]._AtkStop = true;
        }
        AutoCam _AutoCam = GameObject.Find("PlayerCam").GetComponent<AutoCam>();
        _AutoCam.SetTarget(_BossChar.transform);
        yield return new WaitForSeconds(3f);
        _AutoCam.SetTarget(_MyChar);
        for (int i = 0; i < _PlayerList.Count; i++)
        {
            _PlayerList[i]._Go = true;
            _PlayerList[i]._AtkStop = false;
        }
    }

    /// <summary>
    /// Timing: the camera moves to the boss in 1 second, holds 2.5, and returns in 0.5, for 4
    /// seconds in all. Only _Go is restored; _AtkStop stays true. Then either delivery starts or
    /// the clear countdown begins.
    /// </summary>
    private IEnumerator BossClearCam() {
		for(int i=0; i<_PlayerList.Count; i++) {
			_PlayerList[i]._Go = false;
			_PlayerList[i]._AtkStop = true;
		}
		MyUtil.HoldAllHero();
		AutoCam _AutoCam = GameObject.Find("PlayerCam").GetComponent<AutoCam>();
		_AutoCam.SetTarget(null);
		float CamMoveTime = 1f;
        iTween.MoveTo(_AutoCam.gameObject, _BossChar.position, CamMoveTime);
		yield return new WaitForSeconds(CamMoveTime + 2.5f);
		iTween.MoveTo(_AutoCam.gameObject, _MyChar.position, CamMoveTime * 0.5f);
		yield return new WaitForSeconds(CamMoveTime*0.5f);
		_AutoCam.SetTarget(_MyChar);
		for(int i=0;i<_PlayerList.Count;i++) {
			_PlayerList[i]._Go = true;
		}
		if(MyUtil.CheckDeliveryGoal() == true) {
			StartDeliveryToHero();
		} else {
			StartCoroutine("MapClearCountDown");
		}
		yield return null;
	}

	/// <summary>
	/// Marks delivery as started, pins the marker over the leader hero, shrinks its sight to half
	/// size, and draws a line from the hero to the player.
	/// </summary>
	public void StartDeliveryToHero() {
		MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "StartDelivery_01");
		_StartDelivery = true;
		_DeliveryHere = SimpleScript.MakeObjectWithParent("UI/MainScene/Delivery_Here", MainUIMgr.Singleton._WorldUI);
		_DeliveryHere.GetComponent<AutoTargetPosition>().SetTarget(Singleton._LeaderHero.transform);
		_LeaderHero.GetComponent<Hero>()._HeroSight.SetActive(true);
		_LeaderHero.GetComponent<Hero>()._HeroSight.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		MainUIMgr.Singleton.ShowLine(_LeaderHero.transform, _MyChar);
	}

	/// <summary>
	/// Shows five logs counting 5 down to 1, one second apart, then stops the play timer and shows
	/// the clear UI. Normal and other modes use different text keys.
	/// </summary>
	public IEnumerator MapClearCountDown() {
		if(MyDestroyBullet != null) {
			MyDestroyBullet();
		}
		int _Count = 5;
		string _Code = string.Empty;
		if(_StageData._StageMode == StageMode.Normal) {
			_Code = "value초후 마을로 돌아갑니다.";
		} else {
			_Code = "DungeonClearLog_01";
		}
		for(int i=0; i<5; i++) {
			string _Log = MyUtil.GetLocalizeTextWithKey(_Code, _Count.ToString());
			MainUIMgr.Singleton.ShowLog(MyLogType.System, _Log);
			_Count--;
			yield return new WaitForSeconds(1);
		}
		StopCoroutine("PlayTimeCheck");
		MainUIMgr.Singleton.ShowClearUI();
	}

	/// <summary>
	/// Timing: one frame and 1 second pass. The camera then moves to the finish portal over 2.5
	/// seconds. At 1.5 seconds the log appears and the doors open; 1 second later the camera
	/// arrives and returns in 1.25 seconds before control comes back.
	/// </summary>
	private IEnumerator ClearCam() {
		_MapClear = true;
		for(int i=0;i<_PlayerList.Count;i++) {
			_PlayerList[i]._Go = false;
			_PlayerList[i]._AtkStop = true;
		}
		yield return null;
		yield return new WaitForSeconds(1);
		AutoCam _AutoCam = GameObject.Find("PlayerCam").GetComponent<AutoCam>();
		_AutoCam.SetTarget(null);
		float CamMoveTime = 2.5f;
		iTween.MoveTo(_AutoCam.gameObject, _FinishPotal.position, CamMoveTime);
		yield return new WaitForSeconds(CamMoveTime - 1f);
		MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Log_Text_02"));
		SetDoor(true);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(_AutoCam.gameObject, _MyChar.position, CamMoveTime*0.5f);
		yield return new WaitForSeconds(CamMoveTime * 0.5f);
		_AutoCam.SetTarget(_MyChar);
		for(int i=0;i<_PlayerList.Count;i++) {
			_PlayerList[i]._Go = true;
			_PlayerList[i]._AtkStop = false;
		}
	}

	/// <summary>
	/// The map prefab must contain Potal, MonsterMaker and HeroMaker children. On a Normal stage
	/// that is not new, Bullet_Maker is hidden.
	/// </summary>
	private void MakeMap() {
		_Map = SimpleScript.MakeObjectWithParent("Map/" + _StageDB._Map);
		_Potal = _Map.transform.FindChild("Potal").gameObject;
		_MonsterMaker = _Map.transform.FindChild("MonsterMaker").gameObject;
		_HeroMaker = _Map.transform.FindChild("HeroMaker").gameObject;
		SetBGMaterial(_Map);
		if(_StageData._StageMode == StageMode.Normal) {
			bool _IsNewStage = MyUtil.CheckNewStage(_StageData._StageCodeList[0]);
			///뉴스테이지가 아닐 때 숨긴다.
			if(_IsNewStage == false) {
				///총알 숨기기
				_Map.transform.FindChild("Bullet_Maker").gameObject.SetActive(false);
			}
		}
	}
	///Map비주얼
	public void SetBGDark() {
		StartCoroutine("StartBGSPriteDark");
	}
	/// <summary>
	/// Steps _DarkValue down from 1 by 0.1 per frame, then writes exactly 0, because float steps
	/// may not land on it. After a 0.25-second pause it steps back up every 0.01 seconds (at least
	/// one frame) and finally writes exactly 1.
	/// </summary>
	private IEnumerator StartBGSPriteDark() {
		float _DarkValue = 1f;
		while(true) {
			yield return null;
			for(int i=0; i<_BGSpriteMat.Count; i++) {
				_BGSpriteMat[i].SetFloat("_DarkValue", _DarkValue);
			}
			_DarkValue -= 0.1f;
			if(_DarkValue <= 0) {
				break;
			}
		}
		for(int i=0; i<_BGSpriteMat.Count; i++) {
			_BGSpriteMat[i].SetFloat("_DarkValue", 0);
		}
		yield return new WaitForSeconds(0.25f);
		_DarkValue = 0;
		while(true) {
			yield return new WaitForSeconds(0.01f);
			for(int i=0; i<_BGSpriteMat.Count; i++) {
				_BGSpriteMat[i].SetFloat("_DarkValue", _DarkValue);
			}
			_DarkValue += 0.1f;
			if(_DarkValue >= 1) {
				break;
			}
		}
		for(int i=0; i<_BGSpriteMat.Count; i++) {
			_BGSpriteMat[i].SetFloat("_DarkValue", 1f);
		}
	}

	/// <summary>
	/// Acts only when no monsters remain. With no wave-two list, or once wave 2 is also empty, the
	/// stage clears. Otherwise the first empty wave raises _Wave to 2 and spawns again.
	/// </summary>
	public void CheckNextWave() {
		int _MonsterCount = Singleton._MonsterList.Count;
		if(_MonsterCount == 0) {
			//웨이브 2 몬스터리스트가 없다면?
			if(_StageDB._Wave2_Mob_List.Count == 0) {
				///스테이지 클리어 상태 변경
				StageClear();
			} else {
				if(_Wave == 1) {
					///웨이브 2를 만들기 전에 WaveIcon![크게 보여주는 아이콘]을 보여주자.
					MainUIMgr.Singleton.StartCoroutine("ShowNextWaveUI");

					MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Log_Text_03"));
					_Wave++;
					_MonsterMaker.GetComponent<MonsterMaker>().MakeMonster();
				} else {
					///스테이지 클리어 상태 변경
					StageClear();
				}
			}
		}
	}

	/// <summary>
	/// Turning the finish portal off and on restarts its enable handlers. After 0.25 seconds the
	/// player stops; after 0.25 more the screen fades out; after 1 second the index or floor
	/// advances and "NextMap" loads.
	/// </summary>
	private IEnumerator GotoNextMap() {
		if(_UsingPotal) yield break;
		_UsingPotal = true;
		_FinishPotal.gameObject.SetActive(false);
		_FinishPotal.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		_MyChar.GetComponent<Player>()._Go = false;
		yield return new WaitForSeconds(0.25f);
		SimpleScript.MakeObjectWithParent("UI/FIFO", MainUIMgr.Singleton._MainUI).GetComponent<FIFO>()._Type = FIFOType.FadeOut;
		yield return new WaitForSeconds(1);
		if(_StageData._StageMode == StageMode.Dungeon) {
			// Dungeon only advances the floor; other modes first remove stage buffs and then move
			// to the next stage code.
			_StageData._Floor++;
		} else {
			ResetStageBuff();
			_StageData._CurrentIndex++;
		}
		SceneManager.LoadScene("NextMap");
	}

	private string GetNextMapCode() {
		// Example: with 3 codes and index 2, next index 3 exceeds 2, so it returns empty to mark
		// the last map.
		int _NextIndex = _StageData._CurrentIndex + 1;
		if(_NextIndex > _StageData._StageCodeList.Count - 1) {
			///마지막 맵이라는 뜻.
			return string.Empty;
		} else {
			return _StageData._StageCodeList[_NextIndex];
		}
	}

	private void SetDoorSprite() {
		if(_StageData._StageMode == StageMode.Dungeon) {
			// Dungeon floors whose remainder modulo 5 is 4 (4, 9, 14, ...) get a boss door on the
			// finish portal and every other floor shows normal doors on both ends; the literal 5
			// does not follow the boss floor check (_Floor % _BossDungeonFloor == 0).
			if(_StageData._Floor % 5 == 4) {
				_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
				_FinishPotal.FindChild("Off/Boss_Door").gameObject.SetActive(true);
			} else {
				_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
				_FinishPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
			}
		} else {
			// On the last map, or when the next row is missing, only the start door gets a sprite.
			// Stage types other than Boss or Normal set no door at all.
			string _NextCode = GetNextMapCode();
			if(_NextCode == string.Empty) {
				///마지막번째 스테이지
				///일반문
				_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
				return;
			}
			Stage_DbRow _NextDB = G2U._Stage_DB.GetRow(_NextCode);
			if(_NextDB == null) {
				///마지막번째 스테이지
				///일반문
				_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
				return;
			}
			if(_NextDB._Stage_Type.Equals("Boss")) {
				///가는 문이 보스일 경우
				_FinishPotal.FindChild("Off/Boss_Door").gameObject.SetActive(true);
				_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
			} else if(_NextDB._Stage_Type.Equals("Normal")) {
				//일반일경우
				_FinishPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
				_StartPotal.FindChild("Off/Normal_Door").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Subtracts the stored buff amounts from the player's stats, including current HP along with
	/// MaxHP. It is called from BossClear and GotoNextMap.
	/// </summary>
	public void ResetStageBuff() {
		CharData _MyCharData = _MyChar.GetComponent<Player>()._CharData;
		_MyCharData._PassiveData._ATK -= _AddStageBuffStat[0];
		_MyCharData._PassiveData._DEF -= _AddStageBuffStat[1];
		_MyCharData._PassiveData._MaxHP -= _AddStageBuffStat[2];
		_MyCharData._HP -= _AddStageBuffStat[2];
	}

	public void ShowDeliveryEffect() {
		// The tween flies from the player to the leader hero, using positions read at call time.
		GameObject _DeliveryEffect = SimpleScript.MakeObjectWithParent("Effect/MainScene/Delivery_Effect_01");
		_DeliveryEffect.GetComponent<TweenPosition>().from = _MyChar.position;
		_DeliveryEffect.GetComponent<TweenPosition>().to = _LeaderHero.transform.position;
	}

	public void HideDeliveryHere() {
		if(_DeliveryHere != null) {
			_DeliveryHere.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns the master 3 units to the right of the fallen player, with an effect, a sound and a
	/// shake. After 1.5 seconds it repeats the effects and scales both objects to zero to hide
	/// them; nothing is destroyed.
	/// </summary>
	public IEnumerator PlayerDie(GameObject Player) {
		Vector3 _Pos = Player.transform.position;
		Vector3 _MasterPos = _Pos;
		_MasterPos.x += 3;
		GameObject _MasterChar = SimpleScript.MakeObjectWithParent("Character/MyChar/Master_01", _MasterPos);
		_MasterChar.GetComponent<Master>().Talk();
		SimpleScript.MakeObjectWithParent("Effect/MainScene/Char_Spawn_Effect_01", _MasterChar.transform.position);
		MyAudioMgr.instance.PlaySound("Lightning");
		ShakeCamera._myShakeCam.StartShake(3f, _Pos);
		yield return new WaitForSeconds(1.5f);
		SimpleScript.MakeObjectWithParent("Effect/MainScene/Char_Spawn_Effect_01", _Pos);
		SimpleScript.MakeObjectWithParent("Effect/MainScene/Char_Spawn_Effect_01", _MasterChar.transform.position);
		ShakeCamera._myShakeCam.StartShake(3f, _Pos);
		MyAudioMgr.instance.PlaySound("Lightning");
		Player.transform.localScale = Vector3.zero;
		_MasterChar.transform.localScale = Vector3.zero;
		_MasterChar.GetComponent<Master>().HideTalk();
    }

    /// <summary>
    /// Gimmicks appear only on stages that are new to the user. The devil intro shows only on the
    /// first map of the list.
    /// </summary>
    private void StartGimmick() {
		if(_StageData._GimmickType == MyGimmickType.None) return;
		if(MyUtil.CheckNewStage(_StageData._StageCodeList[0]) == false) return;
		if(_StageData._CurrentIndex == 0) {
			MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Devil_Log_01"));
			MainUIMgr.Singleton.StartCoroutine("ShowDevilTalk");
		}
		if(_StageData._GimmickType == MyGimmickType.Gashi) {
			///가시 나무 기믹
			MakeGashiGimmick();
		} else if(_StageData._GimmickType == MyGimmickType.LineMonster) {
			///라인을 타고 이동하는 몬스터를 생성
			StartCoroutine("MakeLineMonster");
		}
	}
	
	private void MakeGashiGimmick() {
		// Integer Random.Range excludes the maximum, so 3 or 4 thorns are placed. Only HeroMaker
		// child indices that are multiples of 3 are used, each at most once. The loop ends only
		// when enough are placed; for example, 10 children offer 0, 3, 6 and 9.
		int _RandomMakeCount = UnityEngine.Random.Range(3, 5);
		List<int> _CheckedNumberList = new List<int>();
		int _ChildCount = _HeroMaker.transform.GetChildCount();
		Transform _HeroMakerTransform = _HeroMaker.transform;
		while(true) {
			int _RandomNumber = UnityEngine.Random.Range(0, _ChildCount);
			if(_RandomNumber % 3 != 0) continue;
			if(SimpleScript.FindList<int>(_CheckedNumberList, _RandomNumber)) continue;
			///선택한 가시에서 몬스터가 스폰될 확률
			int _MonsterMakeProbability = UnityEngine.Random.Range(0, 3) + 1;
			GameObject _GimmickGo = SimpleScript.MakeObjectWithParent("Gimmick/Gashi_" + _MonsterMakeProbability.ToString("00"));
			_GimmickGo.transform.position = _HeroMakerTransform.GetChild(_RandomNumber).position;
			_CheckedNumberList.Add(_RandomNumber);
			if(_CheckedNumberList.Count >= _RandomMakeCount) break;
		}
	}

	private IEnumerator MakeLineMonster() {
		Player _MyPlayer = null;
		while(true) {
			if(_MyPlayer == null) _MyPlayer = GetMyCharPlayer();
			// Waits a random 4 to 14 whole seconds, since the integer maximum is excluded, then
			// stops if the map or boss has been cleared.
			yield return new WaitForSeconds(UnityEngine.Random.Range(4, 15));
			if(_MapClear == true || _BossClear == true) break;
			int _GimmickCount = 1;
			// There is a 30% chance of two monsters. Both spawn at the player; the first (i = 0)
			// is moved to a random position and the second stays.
			if(SimpleScript.CheckProbability(30)) {
				_GimmickCount = 2;
			}
			for(int i=0; i<_GimmickCount; i++) {
				Transform _LineMonster = _Pool.Spawn(Resources.Load("Gimmick/LineMonster_01") as GameObject);
				_LineMonster.transform.position = _MyChar.position;
				Gimmick _Gimmick = _LineMonster.GetComponent<Gimmick>();
				if(i%2 != 1) {
					_Gimmick.SetRandomPos();
				}
			}
		}
	}

	public Player GetMyCharPlayer() {
		return _MyChar.GetComponent<Player>();
	}

	/// <summary>
	/// Each call adds one to the combo and refreshes its display.
	/// </summary>
	public void AddCombo() {
		_UserCombo++;
		MainUIMgr.Singleton.ShowCombo();
	}

	/// <summary>
	/// Clearing the static events keeps handlers from destroyed objects from being invoked after
	/// the next scene load.
	/// </summary>
	void OnDestroy() {
		MyDestroyObject = null;
		MyDestroyBullet = null;
	}
}
