/*
 * Picks the reward shown in one reward slot when the slot is created. The weights are 70, 10, 10,
 * 5 and 2 out of 97 over Item children 0 to 4. A Cash pick is swapped for child 0 once _GetCash
 * exceeds 2, i.e. after three Cash wins this session.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardItem : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		ShowItem();
	}
	
	void ShowItem() {
		
		List<int> _ItemList = new List<int>();
		for(int i=0; i<70; ++i) _ItemList.Add(0);
		for(int i=0; i<10; ++i) _ItemList.Add(1);
		for(int i=0; i<10; ++i) _ItemList.Add(2);
		for(int i=0; i<5; ++i) _ItemList.Add(3);
		for(int i=0; i<2; ++i) _ItemList.Add(4);
		
		SimpleScript.ShuffleList(_ItemList);
		
		Transform _Item = transform.FindChild("Item");
		// The animator is kept off until DiceGameUI.GetReward enables it for the claim animation.
		_Item.GetComponent<Animator>().enabled = false;
		
		int _Reward = _ItemList[Random.Range(0, _ItemList.Count - 1)];
		_Item.GetChild(_Reward).gameObject.SetActive(true);
		
		if(MiniGameMgr._GetCash > 2 && _Item.GetChild(_Reward).gameObject.name.Equals("Cash")) {
			_Item.GetChild(_Reward).gameObject.SetActive(false);
			_Item.GetChild(0).gameObject.SetActive(true);
		}
	}
}
