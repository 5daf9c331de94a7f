/*
 * Runs the game over scene. Start removes equipment buffs, lowers the free pet value, shows coin
 * and cash, fades in, spawns the current character crying, and starts two coroutines that each
 * show a random localized line. The UI appears one second later, and a Google Play achievement is
 * unlocked. GotoLobby fades out, then after one second resets the main scene data and loads the
 * lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using SA.Common.Pattern;

public class GameOverMgr : MonoBehaviour {
	public static GameOverMgr Singleton;
	public GameObject _CharPosition;
	/// <summary>
	/// Found by tag in Awake so that Start and GotoLobby can parent their fade overlays under it.
	/// </summary>
	GameObject _EffectUI;
	GameObject _MyChar;
	public GameObject _MainUI;
	public TalkUI _MasterTalkUI;
	public TalkUI _CharTalkUI;
	public GameObject _UI;
	public UILabel _CoinLabel;
	public UILabel _CashLabel;
	void Awake() {
		Singleton = this;
		_EffectUI = GameObject.FindWithTag("EffectUI");
	}
	void Start() {
		Time.timeScale = 1;
		MyUtil.EquipItemBuffDown();
		MyUtil.MinusFreePetValue();
		ShowTopInfo();
		SimpleScript.MakeObjectWithParent("UI/FIFO",_EffectUI).GetComponent<FIFO>()._Type = FIFOType.FadeIn;
		MakeCharObj();
		StartCoroutine("CharTalk");
		StartCoroutine("MasterTalk");
		// Invoke looks up the method by name, so renaming ShowUI would silently stop the UI from
		// appearing.
		Invoke("ShowUI",1f);
		GooglePlayManager.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID");
	}
	void ShowUI() {
		_UI.SetActive(true);
	}
	void ShowTopInfo() {
		// The "n0" format groups thousands with no decimals, so 12345 shows as "12,345" under a
		// culture that uses commas.
		_CoinLabel.text = UserMgr.Singleton._Coin.ToString("n0");
		_CashLabel.text = UserMgr.Singleton._Cash.ToString("n0");
	}
	public void MakeCharObj() {
		CharData _CharData = MyUtil.GetCurrentCharData();
		_MyChar = SimpleScript.MakeObjectWithParent("Character/MyChar/"+_CharData.GetCharCode(),_CharPosition);
		Player _Player = _MyChar.GetComponent<Player>();
		_Player.SetCharDataWithCharType(_CharData,MyCharType.Player);
		_Player._Go = false;
		_Player.SetJustSprite();
		_Player.PlayAni(PlayerState.Cry);
	}
	public void GotoLobby() {
		SimpleScript.MakeObjectWithParent("UI/FIFO",_EffectUI).GetComponent<FIFO>()._Type = FIFOType.FadeOut;
		// Delays the scene load by one second so the fade-out overlay can play first.
		Invoke("GotoLobbyScene",1f);
	}
	void GotoLobbyScene() {
		MyUtil.ResetMainSceneData();
		SimpleScript.LoadScene("LobbyScene");
	}

  IEnumerator MasterTalk() {
    yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f,1f));
    // Random.Range with ints excludes the upper bound, so the suffix is 1 to 4, giving keys
    // GameOver_Master_1 through GameOver_Master_4.
    string _Code = "GameOver_Master_" + (UnityEngine.Random.Range(0,4)+1).ToString();
    _MasterTalkUI.SetText(MyUtil.GetLocalizeTextWithKey(_Code));
  }
  IEnumerator CharTalk() {
    yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f,1f));
    string _Code = "GameOver_Char_" + (UnityEngine.Random.Range(0,4)+1).ToString();
    _CharTalkUI.SetText(MyUtil.GetLocalizeTextWithKey(_Code));
  }
}
