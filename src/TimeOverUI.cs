/*
 * Fades out the game scene from the time-over screen, then after one second resets the main scene
 * data and loads the lobby with its fade-in flag set.
 */
using UnityEngine;

public class TimeOverUI : MonoBehaviour {
	
	public void GotoLobby() {
		
		FIFO _FIFO = SimpleScript.MakeObjectWithParent("UI/FIFO", MainUIMgr.Singleton._EffectUI).GetComponent<FIFO>();
		_FIFO._Type = FIFOType.FadeOut;
		
		// Scaling to zero hides the panel while the fade runs, leaving it active so the Invoke
		// still fires.
		transform.localScale = new Vector3(0, 0, 0);
		Invoke("GotoLobbyScene", 1);
	}
	
	void GotoLobbyScene() {
		
		MyUtil.ResetMainSceneData();
		LobbyMainUI._FadeIn = true;
		SimpleScript.LoadScene("LobbyScene");
	}
}
