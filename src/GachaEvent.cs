/*
 * Hooks that shake the camera, switch the characters to the wow face and pick which of two lights
 * is on.
 */
using UnityEngine;

public class GachaEvent : MonoBehaviour {

	public ShakeCamera _ShakeCAM;
	public GameObject[] _Light;
	// Use this for initialization
	void Start () {
	
	}


	public void CamShake()
	{
		_ShakeCAM.ShakeStart = true;
	}

	public void ChangeWowFace()
	{
		GachaMainUI.Singleton.ChangeFace (MyFaceState.Wow);
	}

	/// <summary>
	/// Level 1 lights only the first object and level 2 only the second; other values leave both as
	/// they are.
	/// </summary>
	public void SetLight(int Lv)
	{
		if (Lv == 1) {
			_Light [0].SetActive (true);
			_Light [1].SetActive (false);
		} else if(Lv == 2)
		{
			_Light[0].SetActive(false);
			_Light[1].SetActive(true);
		}
	}
}
