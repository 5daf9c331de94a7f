/*
 * Moves this object to _Target's world position every frame, after all Update moves.
 */
using UnityEngine;

public class AutoTargetPosition : MyClass
{
	
	public Transform _Target;

	public void SetTarget(Transform Target)
	{
		_Target = Target;
	}
	void LateUpdate()
	{
		if(_Target != null)
		{
			_transform.position = _Target.position;	
		}
		
	}
}
