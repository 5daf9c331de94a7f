/*
 * Counts down five seconds, then enters the dungeon stored in MainSceneMgr._LoopDungeonIndex.
 * TouchEnd cancels first by clearing the index to -1 and destroying this object.
 */
using UnityEngine;
using System.Collections;

public class LoopPlayUI : MonoBehaviour {
	public UIProgressBar _TimeProgressBar;
	public UILabel _TimeLabel;
	public UILabel _FloorRangeLabel;
	// Use this for initialization
	void Start () {
		StartCoroutine ("StartTimer");
	}
	
	IEnumerator StartTimer()
	{
		float _Time = 5f;
		float _MaxTime = _Time;
		
		while (true) {
			yield return null;
			_Time -= Time.deltaTime;
			// For example, with 2 s left the bar is 1 - 2/5 = 0.6.
			_TimeProgressBar.value = 1f - (_Time / _MaxTime);
			_TimeLabel.text = SimpleScript.ConvertInt(_Time)+"s";
			if(_Time <= 0f)
				break;
		}

		// _Time can end below zero, so the label is set to 0s explicitly.
		_TimeLabel.text = "0s"; 
		GoToDungeon ();
	}

	void GoToDungeon()
	{
		int _Index = MainSceneMgr._LoopDungeonIndex;
		
		int _KeyCount = MyUtil.GetItemCountFromInventory ("Item_000500");
		
		if(_KeyCount < MyUtil.GetConfigDB()._CostDungeonKey)
		{
			// With too few Item_000500 the loop ends: the index is cleared and no entry cost is
			// taken.
			MainSceneMgr._LoopDungeonIndex = -1;
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoKey_01");
			return;
		}
		
		UserMgr.Singleton.RemoveItem ("Item_000500", MyUtil.GetConfigDB()._CostDungeonKey);
		MainSceneMgr._StageData = MyUtil.GetNewDungeonStageData (_Index);
		
		UserMgr.Singleton.FullChargeHp ();
		UserMgr.Singleton.SaveUserData ();
		
		SimpleScript.LoadScene ("NextMap");
	}

	public void TouchEnd()
	{
		MainSceneMgr._LoopDungeonIndex = -1;
		Destroy (gameObject);
	}
}
