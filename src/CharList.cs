/*
 * Places each of UserMgr's characters in a child position of this object: child i gets character
 * i, its Shadow turned on and the model made under its Pos child as a still, unequipped sprite
 * that is frozen one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharList : MonoBehaviour {
	List<GameObject> _PosList = new List<GameObject>();

	void Awake()
	{
		//Transform
		for(int i=0; i<transform.childCount; i++)
			_PosList.Add(transform.GetChild (i).gameObject);

	}

	void Start () {
		ShowChar ();
	}

	void ShowChar()
	{
		for (int i=0; i<UserMgr.Singleton._CharList.Count; i++) {
			CharData _Data = UserMgr.Singleton._CharList[i];
			string _Skin = (string)_Data._Skin[(int)_Data._CurrentSkinIndex];
			_PosList[i].transform.FindChild("Shadow").gameObject.SetActive(true);
			GameObject _Obj = SimpleScript.MakeObjectWithParent("Character/MyChar/"+_Skin, _PosList[i].transform.FindChild ("Pos").gameObject);

			Player _Player = _Obj.GetComponent<Player> ();
			_Player._AtkStop = true;
			_Player.SetJustSprite ();
			_Player.HideEquipItem ();
			_Player.SetNude ();

			StartCoroutine ("Freeze", _Player);
			_PosList [i].SetActive (true);
		}
	}

	/// <summary>
	/// Waits one frame after the Player is made, then plays its Freeze state.
	/// </summary>
	IEnumerator Freeze(Player P)
	{
		yield return null;
		P.PlayAni (PlayerState.Freeze);
	}
}
