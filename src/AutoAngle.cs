/*
 * Forces a fixed world rotation every frame, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoAngle : MyClass {
	public Vector3 _SetAngle;

	void OnEnable () {
		_transform.eulerAngles = _SetAngle;
	}
	void LateUpdate () {
		_transform.eulerAngles = _SetAngle;
	}
}
