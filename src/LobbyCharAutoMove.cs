/*
 * Moves a character endlessly between randomly chosen waypoints using one TweenPosition, turning
 * it to face each destination. SetPosListWithMoveTime has to be called before Start runs AutoMove,
 * because AutoMove indexes _PosList at once.
 */
using UnityEngine;
using System.Collections;

public class LobbyCharAutoMove : MyClass
{
	Transform[] _PosList = null;

	public float _MoveTime = 0;

	void Start()
	{
		StartCoroutine( "AutoMove" );
	}

	public void SetPosListWithMoveTime( Transform[] PosList, float MoveTime )
	{
		_PosList = PosList;
		_MoveTime = MoveTime;
	}
	
	IEnumerator AutoMove()
	{
		TweenPosition _TP = _gameObject.AddComponent<TweenPosition>();
		Vector3 _SavePos = _PosList[ Random.Range( 0, _PosList.Length ) ].localPosition;
		while( true )
		{
			_TP.ResetToBeginning();
			_TP.from = _SavePos;
			Vector3 _ToPosition = _PosList[ Random.Range( 0, _PosList.Length ) ].localPosition;
			_ToPosition.x += Random.Range( -0.5f, 0.5f );
			_ToPosition.y += Random.Range( -0.5f, 0.5f );
			_TP.to = _ToPosition;
			_transform.localScale = GetFacingScale( _TP.from, _TP.to );
			// Duration is between MoveTime+1 and 2*MoveTime+1; with 5 that is 6 to 11 seconds. The
			// wait below then adds up to 5 more seconds before the next leg.
			_TP.duration = Random.Range( _MoveTime, _MoveTime * 2 ) + 1.0f;
			_TP.PlayForward();
			// The next leg starts from this target, so the path stays continuous.
			_SavePos = _TP.to;
			yield return new WaitForSeconds( Random.Range( _TP.duration, _TP.duration + 5 ) );
		}
	}
	
	Vector3 GetFacingScale( Vector3 CurrentPos, Vector3 ToPos )
	{
		// Scale x is +1 when moving left and -1 when moving right.
		if( CurrentPos.x > ToPos.x )
			return new Vector3( 1, 1, 1 );
		return new Vector3( -1, 1, 1 );
	}
};
