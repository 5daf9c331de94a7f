/*
 * Dialog that sets MainSceneMgr._LoopAdventure to 9 and closes, or only records a cancel flag.
 */
using UnityEngine;

public class CheckLoopPlay : MonoBehaviour {
	
	public bool _isCancel;
	
	public void DestroyUI() {
		Destroy(gameObject);
	}
	
	public void SetLoopPlay() {
		MainSceneMgr._LoopAdventure = 9;
		DestroyUI();
	}
	
	public void TouchCancel() {
		_isCancel = true;
	}
}
