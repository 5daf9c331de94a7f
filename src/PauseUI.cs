/*
 * Pauses play while this UI exists by dropping Time.timeScale to near zero, and restores the saved
 * value when the object is destroyed. GotoLobby instead fades the screen out and, once the fade is
 * opaque, saves and loads the lobby scene.
 */
using UnityEngine;
using System.Collections;

public class PauseUI : MonoBehaviour {

	public Animator _UI_Ani;
	
	private float _SaveGameSpeed;
	
	void Start () {
		_SaveGameSpeed = Time.timeScale;
		Time.timeScale = 0.0001f;
		// The factor of 10000 cancels the 0.0001 time scale, so the pause animation runs at about
		// its normal pace.
		_UI_Ani.speed = _UI_Ani.speed * 10000.0f;
	}
	
	public void DestroyUI() {
		// Taps made with more than one finger are ignored.
		if ( Input.touchCount > 1 ) {
			return;
		}
		Destroy( gameObject );
	}
	
	protected void OnDestroy() {
		Time.timeScale = _SaveGameSpeed;
	}
	
	public void GotoLobby() {
        //타임지속스킬 전체 해제처리
        Player _Player = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();
        _Player.Hold();
        _Player.SetSafeMode(true);

        if ( Input.touchCount > 1 ) {
			return;
		}
		Time.timeScale = 1.0f;
		
		// Resetting the saved speed makes OnDestroy restore 1 rather than the speed from before
		// the pause.
		_SaveGameSpeed = 1.0f;
		StartCoroutine( "FadeOut" );
		transform.localScale = Vector3.zero;
	}

	private IEnumerator FadeOut() {
		GameObject _FadeOut = SimpleScript.MakeObjectWithParent( "UI/FIFO" , MainUIMgr.Singleton._EffectUI );
		_FadeOut.GetComponent<FIFO>()._Type = FIFOType.FadeOut;
		
		UISprite _Sprite = _FadeOut.transform.FindChild( "FO" ).GetComponent<UISprite>();
		TweenAlpha _TA = _Sprite.GetComponent<TweenAlpha>();
		_TA.ignoreTimeScale = true;
		// Polls the fade sprite each frame until it is fully opaque, then leaves the scene.
		while ( true ) {
			if ( _Sprite.alpha >= 1 ) break;
			yield return null;
		}
		
		GotoLobbyScene();
	}

	private void GotoLobbyScene() {
		MyUtil.EquipItemBuffDown();
		MyUtil.MinusFreePetValue ();
		MyUtil.ResetMainSceneData();
		UserMgr.Singleton.SaveUserData();
		SimpleScript.LoadScene( "LobbyScene" );
	}
}
