/*
 * On touch release it logs and snaps back to its local origin.
 */
using UnityEngine;

public class TouchBG : MyClass
{
	void Start()
	{
	}

	public void TouchUp()
	{
		Debug.Log ("test");
		_transform.localPosition = Vector3.zero;
	}
}
