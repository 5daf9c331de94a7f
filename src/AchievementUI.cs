/*
 * Builds one slot per entry of the user's achievement list under the grid, then lets one button
 * run every slot's own all-done action and saves user data only if at least one slot reported
 * something done.
 */
using UnityEngine;

public class AchievementUI : MonoBehaviour {
	
	public GameObject _Grid;
	
	void Start () {
		ShowAchievementList();
	}
	
	void ShowAchievementList() {
		for (int i=0; i<UserMgr.Singleton._AchievementList.Count; i++) {
			GameObject MyAchievementSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/AchievementSlot", _Grid);
			MyAchievementSlot.GetComponent<AchievementSlot>().SetAchievementData(UserMgr.Singleton._AchievementList[i]);
		}
		_Grid.GetComponent<UIGrid>().Reposition();
	}
	
	public void TouchAllDone() {
		bool AnyDone = false;
		int Count = _Grid.transform.childCount;
		for (int i=0; i<Count; i++) {
			bool Done = _Grid.transform.GetChild(i).GetComponent<AchievementSlot>().TouchAllDone();
			// AnyDone latches true once any slot returns true, yet the loop still calls
			// TouchAllDone on every remaining slot.
			if (AnyDone == false) {
				AnyDone = Done;	
			}
		}
		if (AnyDone == true) {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "UseItem_03");
			UserMgr.Singleton.SaveUserData();
		} else {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Achievement_Alert_01");
		}
	}
}
