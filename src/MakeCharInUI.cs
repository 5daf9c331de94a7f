/*
 * Spawns the current character's prefab under _Target on Start as a sprite-only player with
 * attacks stopped, tilted -90 degrees on X and placed at the parent's origin.
 */
using UnityEngine;

public class MakeCharInUI : MonoBehaviour {
	
	public GameObject _Target;


	void Start () {
		MakePlayer();
	}

	private void MakePlayer() {
		CharData _CharData = MyUtil.GetCurrentCharData();
		string _CharCode = _CharData.GetCharCode();
		GameObject _Char = SimpleScript.MakeObjectWithParent ("Character/MyChar/" + _CharCode , _Target );
		Player _Player = _Char.GetComponent<Player>();
		_Player.SetCharDataWithCharType( _CharData , MyCharType.Player );
		_Player.SetJustSprite();
		_Player._AtkStop = true;

		_Char.transform.localEulerAngles = new Vector3( -90 , 0 , 0 );
		_Char.transform.localPosition = Vector3.zero;
	}
}
