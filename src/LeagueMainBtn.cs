/*
 * Button handlers for the league main screen. Each opens a league or lobby UI under the main UI,
 * or returns to the lobby scene.
 */
using UnityEngine;

public class LeagueMainBtn : MonoBehaviour {

    [HideInInspector]
    public GameObject _MyInventory;
	// Use this for initialization
	void Start () {
	
	}
	
    public void ShowLeagueInfoUI() {
        SimpleScript.MakeObjectWithParent("UI/League/LeagueInfoUI", MyUtil.GetMainUI());
    }

    public void GotoLobby() {
        LobbyMainUI._FadeIn = true;
        SimpleScript.LoadScene("LobbyScene");
    }

    public void ShowLeagueBattleUI() {
        // Opens the potion equip screen in league mode.
        GameObject _EquipPotionUIObj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/EquipPotionUI", MyUtil.GetMainUI());

        EquipPotionUI _EquipPotionUI = _EquipPotionUIObj.GetComponent<EquipPotionUI>();
        _EquipPotionUI.SetStageMode(StageMode.League);
    }

    /// <summary>
    /// Creates the inventory once, then toggles its visibility on later touches.
    /// </summary>
    public void ShowMyInventory() {
        if(_MyInventory == null) {
            _MyInventory = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/MyInventory_UI", MyUtil.GetMainUI());
        }else {
            _MyInventory.SetActive(!_MyInventory.activeSelf);
        }
    }

    public void ShowAllRankUI() {
        SimpleScript.MakeObjectWithParent("UI/League/LeagueRankUI", MyUtil.GetMainUI());
    }
}
