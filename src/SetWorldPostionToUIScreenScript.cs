/*
 * Keeps this UI object over a world point: main-camera viewport coordinates are mapped into the UI
 * camera's world space, z is flattened, and AddPos is added in local space. A target transform is
 * followed every LateUpdate, while a fixed vector is placed once.
 */
using UnityEngine;

public class SetWorldPostionToUIScreenScript : MyClass {
	
	public Vector3 AddPos;
	public Transform _Target;
	public Vector3 _TargetPosition;

	public void SetTarget (Vector3 sender) {
		_transform.localScale = Vector3.one;
		_TargetPosition = sender;
		// Clearing the transform stops LateUpdate from overriding the fixed position.
		_Target = null;
		SetPosition();
	}

	public void SetTarget (GameObject sender) {
		_transform.localScale = Vector3.one;
		_Target = sender.transform;
		SetPosition();
	}

	void LateUpdate () {
		if (_Target != null) {
			SetPosition();
		}
	}

	void SetPosition () {
		Vector3 _TargetPos = Vector3.zero;

		if (_Target == null) {
			_TargetPos = UICamera.mainCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(_TargetPosition));
		}
		else {
			_TargetPos = UICamera.mainCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(_Target.transform.position));
		}

		_TargetPos.z = 0;
		_transform.position = _TargetPos;
		_transform.localPosition += AddPos;
	}

}
