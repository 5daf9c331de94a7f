/*
 * Sets up the lobby scene and exposes itself through the static Singleton that other lobby scripts
 * read. Awake registers the instance and plays the one-shot fade. Start resets game-speed and
 * autoplay flags, reloads stats, saves user data, and spawns optional UI such as the review
 * prompt, the cloud-save notice, the ads box and the free-pet button. CheckLeagueFinish waits for
 * server time, then shows the league icon on the league's last day.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyMainUI : MonoBehaviour 
{
	static public LobbyMainUI Singleton = null;
	/// <summary>
	/// Set by MainBtn.GoToLobby, LeagueMainBtn.GotoLobby and TimeOverUI.GotoLobbyScene so the lobby
	/// plays a fade-in once, then it is cleared.
	/// </summary>
	static public bool _FadeIn = false;
	static public bool _RemovePlayer = false;
	/// <summary>
	/// Recomputed by CheckLeagueFinish on each lobby start; it is true only on the league's final
	/// day.
	/// </summary>
	static public bool _isLeagueFinish = false;
	
	public GameObject _MainUI = null;
	public GameObject _EffectUI = null;
	[HideInInspector]
	public GameObject _MyInventory = null;
	[HideInInspector]
	public GameObject _MyMessageUI = null;
	
	
	public ParticleSystem[] _DoveEffect = null;
	public GameObject _BuffDoneUI = null;
	
	public GameObject _UnityAdsBoxObj = null;
	public GameObject _LeagueFinishIcon = null;
	public GameObject _CheatUI = null;
	public GameObject _MainBtn = null;
	
	void Awake()
	{
		// Assigned in Awake so scripts that read Singleton in their own Start get this scene's
		// instance.
		Singleton = this;
		if( _FadeIn == true )
		{
			SimpleScript.MakeObjectWithParent( "UI/FIFO", _MainUI );
			_FadeIn = false;
		}
	}

	// Use this for initialization
	void Start()
	{
		MainSceneMgr._OnGameSpeedUp = false;
		NextMapMgr._LoadingOn = true;
		MyUtil.CheckServerTime( false, false );
		OnDoveEffect();
		
		UserMgr.Singleton.LoadTopInfo();
		ShowGameLock();

		MainSceneMgr._LoopAdventure = -1;
		MainSceneMgr._isAutoPlay = false;
		MyUtil.ReloadCharStat();
		MyUtil.SetAutoEquipItemBuff();
		// Resets the time scale to 1 so the lobby runs at normal speed whatever the previous scene
		// left it at.
		Time.timeScale = 1;

		UserMgr.Singleton.SaveUserData();
		OpenReviewUI();
		SetAudio();
		
		MakeUnityAdsBox();
		SetMainBtn();
		
		ShowMakeFreePetBtn();
		
		StartCoroutine( "CheckLeagueFinish" );
	}
	
	public void ShowMakeFreePetBtn()
	{
		if( (bool)UserMgr.Singleton._hasFreePet == false )
			return;
		
		// Places the button over the PetMgr child named pet_1, and only while the free pet is
		// still available.
		GameObject _MyPet = PetMgr.Singleton._transform.FindChild( "pet_1" ).gameObject;
		GameObject _MakeFreePetBtn = SimpleScript.MakeObjectWithParent( "UI/Lobby/MakeFreePetBtn", _MainUI );
		// Named so MakeFreePetUI.RunAds can find it by name and remove it.
		_MakeFreePetBtn.name = "MakeFreePetBtn";
		_MakeFreePetBtn.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget( _MyPet );
	}
	
	void SetMainBtn()
	{
		// Without ads, the main button is moved to y = 20.
		if( MyUtil.CheckNoAdMob() )
		{
			_MainBtn.transform.localPosition = new Vector3( 0, 20, 0 );
		}
	}
	
	public void ShowGameLock()
	{
		if( (bool)UserMgr.Singleton._CloudSave == true )
		{
			SimpleScript.MakeObjectWithParent( "UI/Lobby/GameSaveDoneUI", _MainUI );
		}
	}
	
	void OpenReviewUI()
	{
		// GetInt returns 0 for a missing key, so the review prompt appears once Stage_1_4_1 is
		// open and keeps appearing until Review holds a non-zero value.
		int _OpenReview = PlayerPrefs.GetInt( "Review" );
		if( _OpenReview == 0 
			&& SimpleScript.FindList( UserMgr.Singleton._OpenStageList, "Stage_1_4_1" ) == true )
		{
			SimpleScript.MakeObjectWithParent( "UI/Review_UI", _MainUI );
		}
	}
	
	public void MakeUnityAdsBox()
	{
		GameObject _UnityAds = SimpleScript.MakeObjectWithParent( "UI/Lobby/UnityAdsBox", _EffectUI );
		_UnityAds.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget( _UnityAdsBoxObj );
	}
	
	void OnDoveEffect()
	{
		// One shared seed makes every dove system play the same random pattern, but only the first
		// system is activated here.
		int _Seed = Random.Range( 0, 100 );
		for( int i = 0; i < _DoveEffect.Length; i++ )
			_DoveEffect[ i ].randomSeed = ( uint )_Seed;
		
		_DoveEffect[ 0 ].gameObject.SetActive( true );
	}

	IEnumerator CheckLeagueFinish()
	{
		if( UserMgr.Singleton._MyLeagueData == null )
			yield break;
		
		if( UserMgr.Singleton._MyLeagueData._StartDate.Equals( string.Empty ) == true )
			yield break;
		
		// Polls every 0.1 s until server time is ready, because the date comparison below needs
		// it.
		while( true )
		{
			if( MyServerTime._isDone )
				break;
			yield return new WaitForSeconds( 0.1f );
		}
		
		System.DateTime _StartDate = System.DateTime.Parse( UserMgr.Singleton._MyLeagueData._StartDate );
		// The end is six days after the start, so a league starting on day 1 finishes on day 7.
		// Only the Date parts are compared, so the time of day has no effect.
		System.DateTime _EndDate = _StartDate.AddDays( 6 );
		
		if( MyServerTime._CurrentTime.Date == _EndDate.Date )
		{
			_isLeagueFinish = true;
			_LeagueFinishIcon.SetActive( true );
		}
		else 
		{
			_isLeagueFinish = false;
			_LeagueFinishIcon.SetActive( false );
		}
	}
	
	void SetAudio()
	{
		MyAudioMgr.instance.PlayMusic( "Town_01" );
	}
}
