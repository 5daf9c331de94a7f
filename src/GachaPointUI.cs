/*
 * Shows gacha points as a bar against the configured maximum and lets the player claim Item_000600
 * once the maximum is reached.
 */
using UnityEngine;

public class GachaPointUI : MonoBehaviour {
	public UIProgressBar _Progress;
	public UILabel _ValueLabel;

	// Use this for initialization
	void Start () {
		ShowProgress ();
	}

	public void ShowProgress()
	{
		if ((int)UserMgr.Singleton._GachaPoint < 0) {
			gameObject.SetActive(false);
			return;
		}

		float _val = UserMgr.Singleton._GachaPoint;
		float _MaxPoint = (float)MyUtil.GetConfigDB()._MaxGachaPoint;
		// For example, 250 of 1000 puts the bar at 0.25 and the label at (250 / 1,000), with
		// separators set by the current culture.
		_Progress.value = _val / _MaxPoint;
		_ValueLabel.text = "("+(UserMgr.Singleton._GachaPoint).ToString ("n0")+" / "+((int)_MaxPoint).ToString("n0")+")";
	}

	public void TouchGoldBox()
	{
		
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _MaxPoint = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)MyUtil.GetConfigDB()._MaxGachaPoint;
		if ((int)UserMgr.Singleton._GachaPoint >= (int)_MaxPoint) {
			UserMgr.Singleton.AddItemToMessage("Item_000600", 1);
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "Get_GoldBox_01");
			// A value of -1 makes ShowProgress hide this bar and makes AddGachaPoint stop adding
			// points.
			UserMgr.Singleton._GachaPoint = -1;

			UserMgr.Singleton.SaveUserData();

			ShowProgress();
		} else {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "No_GachaPoint_01");
		}
	}
}
