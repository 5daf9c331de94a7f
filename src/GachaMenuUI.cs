/*
 * Pays for a gacha from the touched button, adds the draw count to the gacha points, starts the
 * draw in GachaMainUI and removes this menu.
 */
using UnityEngine;

public class GachaMenuUI : MonoBehaviour {
	public GameObject _Effect;

	// Use this for initialization
	void Start () {
		if (SimpleScript.CheckProbability (20)) {
			_Effect.SetActive(true);
		} else
		{
			_Effect.SetActive(false);
		}
	}
	
	public void StartGacha(GameObject Sender)
	{
		// Each drawn item becomes a message, so draws are refused at 100 messages.
		if(UserMgr.Singleton._MessageList.Count >= 100)
		{
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "ManyMessage_01");
			return;
		}

		string _Cost = Sender.transform.FindChild ("Cost").GetComponent<UILabel>().text;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CostValue = int.Parse (_Cost);

		if (!UserMgr.Singleton.SubCash ((int)_CostValue)) {
			return;
		}


		// The count is the part of the button's name after the first comma; for example, a name
		// ending in ",10" draws 10.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Count = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)int.Parse (Sender.name.Split (","[0])[1]);

		AddGachaPoint ((int)_Count);
		GachaMainUI.Singleton.ReloadGachaPointUI ();

		GachaMainUI.Singleton.StartGacha ((int)_Count);

		Destroy (gameObject);

	}

	void AddGachaPoint(int Point)
	{
		// A value of -1 or less marks the gold box as claimed, and after that no points are added.
		if ((int)UserMgr.Singleton._GachaPoint <= -1)
			return;

		UserMgr.Singleton._GachaPoint += Point;
	}
}
