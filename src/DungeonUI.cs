/*
 * Runs the dungeon lobby screen. Start moves the main button when MyUtil.CheckNoAdMob is true,
 * stops the music, clears the main scene's loop dungeon index, and then spawns each owned
 * character in turn with an effect, a sound and a camera shake. The public methods are called from
 * buttons to open the potion equip UI in dungeon mode, open the floor UI, toggle the inventory or
 * load the lobby. Awake stores the instance in Singleton so other scripts can reach it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public class DungeonUI : MonoBehaviour {
	public static DungeonUI Singleton;
	[HideInInspector]
	public GameObject _MyInventory;
	public GameObject _MainUI;
	public GameObject _PlayerGrid;
	public GameObject _MainBtn;
	void Awake() {
		// Restores normal game speed before any other script's Start runs; Start sets it again.
		Time.timeScale = 1;
		Singleton = this;
	}

	void Start () {
		SetMainBtn();
		/// 배경 음악을 끈다
		MyAudioMgr.instance.SetMusicStop();
		/// 메인 씬의 정보를 없앤다.
		MainSceneMgr._LoopDungeonIndex = -1;
		/// Time scale 
		Time.timeScale = 1;
		StartCoroutine("ShowPlayers");
	}
	void SetMainBtn() {
		if ( MyUtil.CheckNoAdMob() ) {
			_MainBtn.transform.localPosition = new Vector3(0f,20f,0f);
		}
	}
	IEnumerator ShowPlayers() {
		// The count is read once, so characters added to the list while the coroutine runs are not
		// shown.
		int _CharCount = UserMgr.Singleton._CharList.Count;
		for ( int i = 0 ; i < _CharCount ; i++ ) {
			CharData _CharData = UserMgr.Singleton._CharList[i];
			string _CharCode = _CharData.GetCharCode();
			GameObject _CharObj = SimpleScript.MakeObjectWithParent("Character/MyChar/" + _CharCode,_PlayerGrid);
			NGUITools.SetChildLayer(_CharObj.transform,0);
			Player _Player = _CharObj.GetComponent<Player>();
			_Player.SetCharDataWithCharType(_CharData,MyCharType.Player);
			_Player.SetJustSprite();
			_Player._AtkStop = true;

			GameObject _Effect = SimpleScript.MakeObjectWithParent("Effect/DungeonLobbyScene/Char_Spawn_Effect_02",_CharObj);
			MyAudioMgr.instance.PlaySound("Lightning");
			NGUITools.SetChildLayer(_Effect.transform,0);
			ShakeCamera._myShakeCam.StartShake(50f);
			
			// Waits a random 0.03 to 0.10 seconds between spawns, so the characters pop in one
			// after another; ten characters take about 0.3 to 1.0 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.03f,0.10f));
		}
		// The grid is arranged only after the loop ends, so characters spawned earlier stay
		// unarranged until then.
		_PlayerGrid.GetComponent<UIGrid>().Reposition();
	}
	public void ShowEquipPotionUI() {
		GameObject _EquipUI = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/EquipPotionUI",MyUtil.GetMainUI());
		EquipPotionUI _EquipPotionUI = _EquipUI.GetComponent<EquipPotionUI>();
		_EquipPotionUI.SetStageMode(StageMode.Dungeon);
	}
	public void ShowDungeonFloorUI() {
			SimpleScript.MakeObjectWithParent("UI/Dungeon/DungeonFloorUI",MyUtil.GetMainUI());
	}
	public void ShowMyInventory() {
		// The first call creates the inventory and later calls only toggle it. If the object has
		// been destroyed, Unity's null check makes the next call create it again.
		if ( _MyInventory == null) {
			_MyInventory = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/MyInventory_UI",MyUtil.GetMainUI());
		} else {
			_MyInventory.SetActive(!_MyInventory.activeSelf);
		}
	}
	public void GoToLobby() {
		SimpleScript.LoadScene("LobbyScene");
	}
}
