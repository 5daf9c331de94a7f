/*
 * Grants the reward named by whatever trigger collider this object enters, then plays the pickup
 * sound and starts the pickup animation on the collider's parent.
 */
using UnityEngine;

public class Human : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	protected void OnTriggerEnter(Collider other) {
		
		if(other.name.Equals("Coin")) {
			// Coin amounts come from the label text: "X50" becomes 50.
			string _Temp = other.GetComponentInChildren<UILabel>().text;
			_Temp = _Temp.Replace("X", string.Empty);
			int _GetCoin = int.Parse(_Temp);
			UserMgr.Singleton.AddCoin(_GetCoin);
		} else if(other.name.Equals("Cash")) {
			MiniGameMgr._GetCash += 1;
			UserMgr.Singleton.AddCash(1);
		} else if(other.name.Equals("AutoKey")) {
			UserMgr.Singleton.AddAutoPlayKey(1);
		} else if(other.name.Equals("BP")) {
			UserMgr.Singleton.AddItemToInventory("Item_000020", 1);
		}
		else if(other.name.Equals("Item_000031")) {
			UserMgr.Singleton.AddItemToInventory("Item_000031", 1);
		}
		// The sound plays on every trigger entry, including colliders whose names match no reward.
		MyAudioMgr.instance.PlaySound("GetCoin");
		
		Animator _Anim = other.GetComponentInParent<Animator>();
		if(_Anim != null)
			_Anim.enabled = true;
	}
}
