/*
 * Fills the lobby with a random number of generic NPC heroes, each with a random sprite, wandering
 * among _PosList and talking through AutoTalk.
 */
using UnityEngine;
using Google2u;

public class LobbyPeopleMgr : MyClass
{
	public int _MaxPeopleCount = 0;
	
	public Transform[] _PosList = null;
	
	public int _HeroDataCount = 0;

	void Start()
	{
		_HeroDataCount = MyUtil.GetHeroDataCount();
		// Integer Random.Range excludes its max, so the count is 1 to _MaxPeopleCount; with 3 it
		// is 1, 2 or 3.
		int _PeopleCount = Random.Range( 0, _MaxPeopleCount ) + 1;
		
		for( int i = 0; i < _PeopleCount; i++ )
		{
			MakeRandomPeople();
		}
	}
	
	void MakeRandomPeople()
	{
		// The sprite index runs from 1 to _HeroDataCount and is padded to two digits, so 7 becomes
		// Hero_Sprite_07.
		string _HeroSpriteName = "Hero_Sprite_" + ( Random.Range( 0, _HeroDataCount ) + 1 ).ToString( "00" );
		GameObject _MyHero = SimpleScript.MakeObjectWithParent( "Character/Hero/Hero_01", _gameObject );
		Hero _HeroScript = _MyHero.GetComponent<Hero>();
		
		_HeroScript.SetHeroSprtie( _HeroSpriteName );
		_HeroScript.SetJustSprite();
		_HeroScript.transform.eulerAngles = new Vector3( -90, 0, 0 );
		
		LobbyCharAutoMove _LCAM = _MyHero.AddComponent<LobbyCharAutoMove>();
		_LCAM.SetPosListWithMoveTime( _PosList, 5.0f );

		AutoTalk _AutoTalk = _MyHero.AddComponent<AutoTalk>();
		_AutoTalk.SetType( TalkType.People );
		
		// Passes the number of People_Talk_ entries to AutoTalk.
		int _TalkDataCount = MyUtil.GetTalkDBCount( "People_Talk_" );
		_AutoTalk.SetTalkDataCount( _TalkDataCount );
	}
}
