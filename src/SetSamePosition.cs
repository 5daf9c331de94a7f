/*
 * Each LateUpdate places the target at this object's offset from its Awake position, or the
 * negated offset when _Revert is set.
 */
using UnityEngine;

public class SetSamePosition : MyClass {
	
	public bool _Revert = false;
	public Transform _Target;
	Vector3 _Pos;

	void Awake () {
		_Pos = transform.position;
	}

	void LateUpdate () {
		if (_Target != null) {

			if (_Revert == false) {
				// Moved from (2,0,0) to (5,0,0), the target is placed at (3,0,0), or at (-3,0,0)
				// when reverted; this is its world position, not an addition to it.
				_Target.position = _transform.position - _Pos;
			}
			else {
				Vector3 _TmpPos = _transform.position - _Pos;
				_TmpPos = _TmpPos * -1.0f;
				_Target.position = _TmpPos;
			}
		}
		
	}
}
