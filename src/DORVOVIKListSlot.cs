/*
 * Opens the Android store page for the package in _Package when touched.
 */
using UnityEngine;

public class DORVOVIKListSlot : MonoBehaviour
{
	public string _Package;

	void Start () {
	
	}

	public void TouchOpenURL()
	{
		Application.OpenURL("market://details?id=" + _Package);

	}

}
