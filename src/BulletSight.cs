/*
 * Steers a homing bullet: this child trigger records a player that enters it and opens a 6-second
 * homing window, during which LateUpdate turns the parent bullet toward that target.
 */
using UnityEngine;
using System.Collections;

public class BulletSight : MyClass {
	public Transform _Target;
	public bool _StartHoming;
	Transform _Parent;
	float rotationSpeed = 2.0f;
	
	void Awake() {
		_Parent = _transform.parent;
	}
	
	void LateUpdate() {
		if (_StartHoming && _Target != null) {
			Quaternion rot = Quaternion.LookRotation(_Target.position - _transform.position , Vector3.up);
			// Each frame the parent turns 2 × deltaTime of the remaining angle toward the target,
			// about 3.3% per frame at 60 fps.
			Quaternion ParentRot = Quaternion.Slerp(transform.rotation, rot, rotationSpeed * Time.deltaTime);
			_Parent.rotation = ParentRot;
		}
	}
	
	public void ResetTarget() {
		_StartHoming = false;
		_Target = null;
	}
	
	void OnTriggerEnter(Collider sender) {
		if (sender.CompareTag("Character")) {
			Unit _Unit = sender.GetComponent<BodyCollider>().GetUnitComponent();
			if ((int)_Unit._Type == (int)MyCharType.Player) {
				_Target = sender.transform;
				// Restarting UDOStart on each entry resets the 6-second window.
				StopCoroutine("UDOStart");
				StartCoroutine("UDOStart");
			}
		}
	}
	
	void OnTriggerExit(Collider sender) {
		// Only the tracked target leaving clears it; other colliders leaving are ignored.
		if (sender.transform.Equals(_Target)) {
			_Target = null;
		}
	}

	IEnumerator UDOStart() {
		_StartHoming = true;
		yield return new WaitForSeconds(6.0f);
		_StartHoming = false;
	}
}
