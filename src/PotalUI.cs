/*
 * Portal lobby panel. Its buttons open team selection or the minigame list under the main UI, or
 * load the league scene. A badge shows when the league is finished.
 */
using UnityEngine;

public class PotalUI : MonoBehaviour
{
	public GameObject _LeagueFinishIcon;

	private void Start()
	{
		this.CheckLeagueFinish();
	}

	private void CheckLeagueFinish()
	{
		this._LeagueFinishIcon.SetActive(LobbyMainUI._isLeagueFinish);
	}

	public void TouchDungeonBtn()
	{
		SimpleScript.MakeObjectWithParent("UI/Lobby/PotalUI/SelectTeamUI", MyUtil.GetMainUI(), false);
	}

	public void TouchMiniGameBtn()
	{
		SimpleScript.MakeObjectWithParent("UI/Lobby/MiniGameUI/MinigameList", MyUtil.GetMainUI(), false);
	}

	public void TouchLeagueBtn()
	{
		SimpleScript.LoadSceneWithLoading("LeagueScene");
	}
}
